/*
 * Lets the user pick an AdwProgram from all programs ordered by ProgNamn in a modal yellow
 * ChoiceOverlay, and returns the choice.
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
	public class AdwProgramParameter
	{
		public static AdwProgram SelectProgram(AdwProgram currentAdwProgram)
		{
			var program = App.Contanier.GetInstance<IAdwProgramService>().GetAll().OrderBy(p => p.ProgNamn);

			// Choices carry only ProgNamn as text; the second tuple item is String.Empty.
			var choices = new List<Tuple<String, String, Object>>(program.Select(p => new Tuple<string, string, object>(p.ProgNamn, String.Empty, p)));

			var currentChoice = new Tuple<String, String, Object>(currentAdwProgram.ProgNamn, String.Empty, currentAdwProgram);

			var chooseOverlay = new ChoiceOverlay(new ChoiceOverlayData(
				header: KREG.Common.Enums.ChoiceOverlayNames.AdwProgram.GetDisplayName(),
				choices: choices,
				currentChoice: currentChoice,
				objectIsLongText: false), KREG.Common.Enums.ColorCoding.Yellow)
			{
				ShowInTaskbar = false
			};
			chooseOverlay.ShowDialog();
			// Name and info are discarded. Only the object item is kept, cast back to AdwProgram,
			// or null if it is not one.
			var (_, _, item3) = chooseOverlay.GetResult();
			return item3 as AdwProgram;
		}
	}
}
