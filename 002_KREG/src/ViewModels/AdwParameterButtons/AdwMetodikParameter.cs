/*
 * Offers the active AdwMetodind entries, already ordered by name in the service call, in a modal
 * yellow ChoiceOverlay, and returns the picked one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Services.Interfaces;
using KREG.View.Overlays;

namespace KREG.ViewModels.AdwParameterButtons
{
	public class AdwMetodikParameter
	{
		public static AdwMetodind SelectMetodik(AdwMetodind currentMetodik)
		{
			var metodikService = App.Contanier.GetInstance<IAdwMetodikerService>();
			// ToList reads the service result once, before the tuples are built from it.
			var allMetoder = metodikService.GetAllAktivaMetodikerOrderByName().ToList();
			var choices = new List<Tuple<String, String, Object>>(allMetoder.Select(s => new Tuple<string, string, object>(s.MetodNamn, s.MetodInfo, s)));
			// Name and MetodInfo form the current tuple, in the same shape as the list items; a
			// null currentMetodik throws here.
			var currentChoice = new Tuple<String, String, Object>(currentMetodik.MetodNamn, currentMetodik.MetodInfo, currentMetodik);
			var chooseOverlay = new ChoiceOverlay(
				new ChoiceOverlayData(
					header: KREG.Common.Enums.ChoiceOverlayNames.AdwMetodik.GetDisplayName(),
					choices: choices,
					currentChoice: currentChoice,
					objectIsLongText: false), KREG.Common.Enums.ColorCoding.Yellow)
			{
				ShowInTaskbar = false
			};
			chooseOverlay.ShowDialog();
			var (_, _, item3) = chooseOverlay.GetResult();
			return item3 as AdwMetodind;
		}
	}
}
