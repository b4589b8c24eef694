/*
 * Shows all AdwTidtyp ordered by TidtypNamn, with their info text, in a modal yellow ChoiceOverlay
 * and returns the chosen time type.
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
	public class AdwTidtypParameter
	{
		public static AdwTidtyp SelectTidtyp(AdwTidtyp currentTidTyp)
		{
			var tidtypService = App.Contanier.GetInstance<IAdwTidTypService>();
			var allaTidtyper = tidtypService.GetAll().OrderBy(t => t.TidtypNamn);
			// Name and TidtypInfo form the first two tuple items, and the object is the third; the
			// result is read from that third item.
			var choices = new List<Tuple<String, String, Object>>(allaTidtyper.Select(t => new Tuple<string, string, object>(t.TidtypNamn, t.TidtypInfo, t)));
			// currentTidTyp is dereferenced here, so it must not be null.
			var currentChoice = new Tuple<String, String, Object>(currentTidTyp.TidtypNamn, currentTidTyp.TidtypInfo, currentTidTyp);
			var chooseOverlay = new ChoiceOverlay(new ChoiceOverlayData(
				header: KREG.Common.Enums.ChoiceOverlayNames.AdwTidsTyp.GetDisplayName(),
				choices: choices,
				currentChoice: currentChoice,
				objectIsLongText: false), KREG.Common.Enums.ColorCoding.Yellow)
			{
				ShowInTaskbar = false
			};
			chooseOverlay.ShowDialog();
			var result = chooseOverlay.GetResult();
			// Keeps the current time type if no choice was made.
			return result == null ? currentTidTyp : result.Item3 as AdwTidtyp;
		}

	}
}
