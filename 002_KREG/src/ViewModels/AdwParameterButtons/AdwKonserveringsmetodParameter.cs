/*
 * Offers all AdwKonserveringsmetod entries, sorted by KonsmetNamn, in a modal yellow ChoiceOverlay
 * and returns the one picked, cast back from the tuple's object item.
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
	public static class AdwKonserveringsmetodParameter
	{
		public static AdwKonserveringsmetod SelectKonserveringsmetodik(AdwKonserveringsmetod currentAdwKonserveringsmetod)
		{
			var konserveringsmetoder = App.Contanier.GetInstance<IAdwKonserveringsmetodService>().GetAll().OrderBy(k => k.KonsmetNamn);
			// Each choice carries null as its info text.
			var choices = new List<Tuple<String, String, Object>>(konserveringsmetoder.Select(t => new Tuple<string, string, object>(t.KonsmetNamn, null, t)));
			// Because of the null-conditional, a null current method still builds a tuple, with a
			// null name and object, instead of throwing.
			var currentChoice = new Tuple<String, String, Object>(currentAdwKonserveringsmetod?.KonsmetNamn, null, currentAdwKonserveringsmetod);
			var chooseOverlay = new ChoiceOverlay(new ChoiceOverlayData(
				header: ChoiceOverlayNames.Konserveringsmetod.GetDisplayName(),
				choices: choices,
				currentChoice: currentChoice,
				objectIsLongText: false), KREG.Common.Enums.ColorCoding.Yellow)
			{
				ShowInTaskbar = false
			};
			chooseOverlay.ShowDialog();
			var (_, _, item3) = chooseOverlay.GetResult();
			return item3 as AdwKonserveringsmetod;
		}
	}
}
