/*
 * Shows all AdwRedskapsdetaljniva entries ordered by ReddetnivaNamn in a modal yellow
 * ChoiceOverlay and returns the one chosen.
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
	public class AdwRedskapDetaljnivaParemeter
	{
		public static AdwRedskapsdetaljniva SelectRedskapDetaljniva(AdwRedskapsdetaljniva currentRedskapDetaljNiva)
		{
			var redskapsdetaljnivaer = App.Contanier.GetInstance<IAdwRedskapDetaljnivaService>().GetAll().OrderBy(r=>r.ReddetnivaNamn);
			
			var choices = new List<Tuple<String, String, Object>>(redskapsdetaljnivaer.Select(r => new Tuple<string, string, object>(r.ReddetnivaNamn, String.Empty, r)));

			// currentRedskapDetaljNiva is dereferenced here, so it must not be null.
			var currentChoice = new Tuple<String, String, Object>(currentRedskapDetaljNiva.ReddetnivaNamn, String.Empty, currentRedskapDetaljNiva);

			var chooseOverlay = new ChoiceOverlay(new ChoiceOverlayData(
				header: KREG.Common.Enums.ChoiceOverlayNames.AdwForemal.GetDisplayName(),
				choices: choices,
				currentChoice: currentChoice,
				objectIsLongText: false), KREG.Common.Enums.ColorCoding.Yellow)
			{
				ShowInTaskbar = false
			};
			chooseOverlay.ShowDialog();
			// The result tuple is deconstructed, and only the object is kept, cast back with as.
			var (_, _, item3) = chooseOverlay.GetResult();
			return item3 as AdwRedskapsdetaljniva;
		}
	}
}
