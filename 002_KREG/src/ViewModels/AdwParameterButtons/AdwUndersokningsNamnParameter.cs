/*
 * Opens a modal UndersokningNameInputOverlay filled with currentName, passes showListButton
 * through, and returns the string its GetResult gives.
 */
using System;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.View.Overlays;

namespace KREG.ViewModels.AdwParameterButtons
{
	public class AdwUndersokningsNamnParameter
	{
		public static String SelectNamn(String currentName, Boolean showListButton)
		{
			var parameterInputOverlay = new UndersokningNameInputOverlay(TextInputOverlayNames.AdwUndersokningsNamn.GetDisplayName(), currentName, showListButton)
			{
				ShowInTaskbar = false
			};
			parameterInputOverlay.ShowDialog();
			return parameterInputOverlay.GetResult();
		}
	}
}
