/*
 * Offers all AdwRedskapsgrundtyp entries ordered by RedgrtypNamn, each with its info text, in a
 * modal yellow ChoiceOverlay. Returns the chosen base type, or the current one when there is no
 * result.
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
	public class AdwRedskapsGrundtypParameter
	{
		public static AdwRedskapsgrundtyp SelectRedskapsGrundtyp(AdwRedskapsgrundtyp currentRedskapsgrundtyp)
		{
			var allaRedskapsGrundyper = App.Contanier.GetInstance<IAdwRedskapGrundTypService>().GetAll().OrderBy(r => r.RedgrtypNamn);
			// RedgrtypInfo is the second tuple item of each choice.
			var choices = new List<Tuple<String, String, Object>>(allaRedskapsGrundyper.Select(r => new Tuple<string, string, object>(r.RedgrtypNamn, r.RedgrtypInfo, r)));
			// currentRedskapsgrundtyp is dereferenced here, so it must not be null.
			var currentChoice = new Tuple<String, String, Object>(currentRedskapsgrundtyp.RedgrtypNamn, currentRedskapsgrundtyp.RedgrtypInfo, currentRedskapsgrundtyp);
			var chooseOverlay = new ChoiceOverlay(new ChoiceOverlayData(
				header: ChoiceOverlayNames.AdwRedskapsGrundTyp.GetDisplayName(),
				choices: choices,
				currentChoice: currentChoice,
				objectIsLongText: false), ColorCoding.Yellow)
			{
				ShowInTaskbar = false
			};
			chooseOverlay.ShowDialog();
			// Keeps the current value if GetResult returns null.
			return chooseOverlay.GetResult()?.Item3 as AdwRedskapsgrundtyp ?? currentRedskapsgrundtyp;
		}
	}
}
