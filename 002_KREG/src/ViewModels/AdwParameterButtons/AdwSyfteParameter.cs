/*
 * Lists every AdwSyfte ordered by SyfteNamn, with its info text, in a modal yellow ChoiceOverlay
 * and returns the picked purpose.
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
	public class AdwSyfteParameter
	{
		public static AdwSyfte SelectSyfte(AdwSyfte currentAdwSyfte)
		{
			var allaAdwSyftetyper = App.Contanier.GetInstance<IAdwSyfteService>().GetAll().OrderBy(s => s.SyfteNamn);
			var choices = new List<Tuple<String, String, Object>>(allaAdwSyftetyper.Select(s => new Tuple<string, string, object>(s.SyfteNamn, s.SyfteInfo, s)));
			// currentAdwSyfte is dereferenced here, so it must not be null.
			var currentChoice = new Tuple<String, String, Object>(currentAdwSyfte.SyfteNamn, currentAdwSyfte.SyfteInfo, currentAdwSyfte);
			var chooseOverlay = new ChoiceOverlay(new ChoiceOverlayData(
				header: ChoiceOverlayNames.AdwSyfte.GetDisplayName(),
				choices: choices,
				currentChoice: currentChoice,
				objectIsLongText: false), ColorCoding.Yellow)
			{
				ShowInTaskbar = false
			};
			chooseOverlay.ShowDialog();
			// Keeps the current purpose if GetResult returns null.
			var result = chooseOverlay.GetResult();
			if (result == null)
				return currentAdwSyfte;
			// When a result exists, the object is cast with as, so a third item that is not an
			// AdwSyfte gives null rather than the current purpose.
			return result.Item3 as AdwSyfte;
		}
	}
}
