/*
 * Lets the user choose an AdwKon from the service's list, kept in its sort order, in a modal
 * yellow ChoiceOverlay with the current value preselected, and returns the chosen object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Services.Interfaces;
using KREG.View.Overlays;

namespace KREG.ViewModels.AdwParameterButtons
{
	public static class AdwKonParameter
	{
		public static AdwKon SelectKon(AdwKon currentKon)
		{
			var konsTyper = App.Contanier.GetInstance<IAdwKonService>().GetAllBySortorder();
			// The second tuple item is String.Empty, so each choice carries only KonNamn as text.
			var choices = new List<Tuple<String, String, Object>>(konsTyper.Select(s => new Tuple<string, string, object>(s.KonNamn, String.Empty, s)));
			var currentChoice = new Tuple<String, String, Object>(currentKon.KonNamn, String.Empty, currentKon);
			var chooseOverlay = new ChoiceOverlay(new ChoiceOverlayData(
				header: ChoiceOverlayNames.AdwKon.GetDisplayName(),
				choices: choices,
				currentChoice: currentChoice,
				objectIsLongText: false), KREG.Common.Enums.ColorCoding.Yellow)
			{
				ShowInTaskbar = false
			};
			chooseOverlay.ShowDialog();
			var (_, _, item3) = chooseOverlay.GetResult();
			// The as cast yields null if the third item is not an AdwKon.
			return item3 as AdwKon;
		}


	}
}
