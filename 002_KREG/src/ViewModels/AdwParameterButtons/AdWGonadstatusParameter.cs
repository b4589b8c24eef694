/*
 * Lets the user tick an AdwGonadstatus among those of the individual's gonad status type in a
 * modal check-box overlay, and returns the entry that was ticked.
 */
using System.Linq;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Services.Interfaces;
using KREG.View.Overlays;

namespace KREG.ViewModels.AdwParameterButtons
{
	public class AdwGonadstatusParameter
	{
		public static AdwGonadstatus SelectGonadstatus(KregIndividProv kregIndividProv, int? currentGonadstatusId)
		{
			// A null type id becomes 0 through GetValueOrDefault, and a null current id also
			// compares as 0. With ids 3 and 7 and a current id of 7, only the second box starts
			// ticked.
			var checkBoxOverlayData = App.Contanier.GetInstance<IAdwGonadStatusService>()
				.GetAllGonadstatusForTyp(kregIndividProv.AdwGonadstatusTypId.GetValueOrDefault())
				.ToList()
				.Select(gonadStatusFromList => new CheckBoxOverlayData
				{
					Name = gonadStatusFromList.GonstNamn,
					DataObject = gonadStatusFromList, 
					IsSelected = gonadStatusFromList.Id == currentGonadstatusId.GetValueOrDefault()
				})
				.ToList();

			var dialog = new CheckBoxOverlay(CheckboxInputOverlayNames.AdwGonadstatus.GetDisplayName(), checkBoxOverlayData, true)
			{
				ShowInTaskbar = false
			};

			dialog.ShowDialog();

			// Returns null when GetResult returns null or no box is ticked. Otherwise it returns
			// the DataObject of the first ticked box, cast back to AdwGonadstatus.
			return dialog.GetResult()?.FirstOrDefault(k => k.IsSelected)?.DataObject as AdwGonadstatus;
		}
	}
}
