/*
 * Lists the AdwLangdstandard entries that GetAllAktuella returns, ordered by LgrstdNamn, in a
 * modal yellow ChoiceOverlay with the current standard preselected, and returns the one chosen.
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
	public class AdwLangdstandardParameter
	{
		public static AdwLangdstandard SelectLangdstandard(AdwLangdstandard currentAdwLangdstandard)
		{
			var langdStandarder = App.Contanier.GetInstance<IAdwLangdStandardService>().GetAllAktuella().OrderBy(l => l.LgrstdNamn);

			var choices = new List<Tuple<String, String, Object>>(langdStandarder.Select(l => new Tuple<string, string, object>(l.LgrstdNamn, String.Empty, l)));

			// LgrstdNamn is read directly, so a null currentAdwLangdstandard throws here before
			// the overlay opens.
			var currentChoice = new Tuple<String, String, Object>(currentAdwLangdstandard.LgrstdNamn, String.Empty, currentAdwLangdstandard);

			var chooseOverlay = new ChoiceOverlay(new ChoiceOverlayData(
				header: KREG.Common.Enums.ChoiceOverlayNames.AdwLangdstandard.GetDisplayName(),
				choices: choices,
				currentChoice: currentChoice,
				objectIsLongText: false), KREG.Common.Enums.ColorCoding.Yellow)
			{
				ShowInTaskbar = false
			};
			chooseOverlay.ShowDialog();
			// The third tuple item holds the model object; as gives null if it is of another type.
			var (_, _, item3) = chooseOverlay.GetResult();
			return item3 as AdwLangdstandard;
		}
	}
}
