/*
 * Shows every AdwGonadstatusTyp from the service in a modal yellow ChoiceOverlay and returns the
 * chosen one. Each choice is a tuple of name, info text and the object itself, and the caller's
 * current type is preselected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Services.Interfaces;
using KREG.View.Overlays;

namespace KREG.ViewModels.AdwParameterButtons
{
	public static class AdwGonadstatusTypParameter
	{
		public static AdwGonadstatusTyp SelectGonadstatus(AdwGonadstatusTyp currentAdwGonadstatusTyp)
		{
			var gonadstatusTyper = App.Contanier.GetInstance<IAdwGonadStatusTypService>().GetAll();
			var choices = new List<Tuple<String, String, Object>>(gonadstatusTyper.Select(s => new Tuple<string, string, object>(s.GonsTypNamn, s.GonsTypInfo, s)));
			// The current value is wrapped in the same tuple shape as the list items. Its members
			// are read here, so currentAdwGonadstatusTyp must not be null.
			var currentChoice = new Tuple<String, String, Object>(currentAdwGonadstatusTyp.GonsTypNamn, currentAdwGonadstatusTyp.GonsTypInfo, currentAdwGonadstatusTyp);
			var chooseOverlay = new ChoiceOverlay(new ChoiceOverlayData(
				header: ChoiceOverlayNames.AdwGonadstatusTyp.GetDisplayName(),
				choices: choices,
				currentChoice: currentChoice,
				objectIsLongText: false), KREG.Common.Enums.ColorCoding.Yellow)
			{
				ShowInTaskbar = false
			};
			chooseOverlay.ShowDialog();
			// Only the third tuple item, the model object, is used; the name and info items are
			// only for display.
			var (_, _, item3) = chooseOverlay.GetResult();
			return item3 as AdwGonadstatusTyp;
		}
	}
}
