/*
 * Two overloads let the user tick any number of AdwSymptomsjukdom entries in a modal check-box
 * overlay and return the ticked ones. The first builds boxes from all entries except id -1 and
 * returns a new list. The second appends to possibleSjukdomar the entries not in savedSjukdomar
 * and rewrites selectedSjukdomar in place.
 */
using System.Collections.Generic;
using System.Linq;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Services.Interfaces;
using KREG.View.Overlays;

namespace KREG.ViewModels.AdwParameterButtons
{
    public static class AdwSymptomParameter
	{
		public static IEnumerable<AdwSymptomsjukdom> SelectSymptomSjukdomar(ICollection<AdwSymptomsjukdom> currentSjukdomar)
		{
			var selectedSjukdomar = new List<AdwSymptomsjukdom>();

			// The entry with SymsjukId -1 is left out of the boxes.
			var allaSymptomSjukdomar = App
				.Contanier
				.GetInstance<IAdwSymptomsjukdomService>()
				.GetAll().Where(s=>s.SymsjukId != -1)
				.OrderBy(s => s.SymsjukNamn);
			
			var checkBoxOverlayData = allaSymptomSjukdomar.Select(
					sjukdom => new CheckBoxOverlayData
					{
						Name = sjukdom.FullstandigtNamn,
						DataObject = sjukdom,
						IsSelected = currentSjukdomar.FirstOrDefault(s=>s.SymsjukId == sjukdom.SymsjukId) != null
					})
				.ToList();

			var dialog = new CheckBoxOverlay(CheckboxInputOverlayNames.AdwSymptomSjukdomar.GetDisplayName(), checkBoxOverlayData, false)
			{
				ShowInTaskbar = false
			};

			dialog.ShowDialog();

			var result = dialog.GetResult();
			// With no result a copy of the current selection is returned, so cancelling keeps it.
			if (result == null)
			{
				return currentSjukdomar.ToList();
			}
			// Ticked boxes are added in overlay order, each DataObject cast back to
			// AdwSymptomsjukdom.
			foreach (var kregOrganDataParameter in result)
			{
				if (kregOrganDataParameter.IsSelected)
				{
					selectedSjukdomar.Add((AdwSymptomsjukdom)kregOrganDataParameter.DataObject);
				}
			}
		
			return selectedSjukdomar;
		
		}

		/// <summary>
		/// Changes its arguments: possibleSjukdomar gains entries, and selectedSjukdomar is cleared
		/// and refilled, so callers see both changes.
		/// </summary>
		public static IEnumerable<AdwSymptomsjukdom> SelectSymptomSjukdomar(
            List<AdwSymptomsjukdom> possibleSjukdomar, IEnumerable<AdwSymptomsjukdom> savedSjukdomar,
            ICollection<AdwSymptomsjukdom> selectedSjukdomar)
		{
			// Except uses the type's default equality, so a fetched entry is left out only if it
			// equals a saved one. Entries already in possibleSjukdomar stay ahead of the appended
			// ones.
			possibleSjukdomar.AddRange(App.Contanier.GetInstance<IAdwSymptomsjukdomService>().GetAll()
				.Where(s => s.SymsjukId != -1)
				.OrderBy(s => s.SymsjukNamn).Except(savedSjukdomar));
			
			var checkBoxOverlayData = possibleSjukdomar.Select(
					sjukdom => new CheckBoxOverlayData
					{
						Name = sjukdom.FullstandigtNamn,
						DataObject = sjukdom,
						IsSelected = selectedSjukdomar.FirstOrDefault(s=>s.SymsjukId == sjukdom.SymsjukId) != null
					})
				.ToList();

			var dialog = new CheckBoxOverlay(CheckboxInputOverlayNames.AdwSymptomSjukdomar.GetDisplayName(), checkBoxOverlayData, false)
			{
				ShowInTaskbar = false
			};

			dialog.ShowDialog();

			var result = dialog.GetResult();
			
			if (result == null)
			{
				// With no result, the same collection object is returned untouched.
				return selectedSjukdomar;
			}
			
			// The clear happens only after a result exists, so a null result leaves the selection
			// as it was.
			selectedSjukdomar.Clear();
			
			foreach (var kregOrganDataParameter in result)
			{
				if (kregOrganDataParameter.IsSelected)
				{
					selectedSjukdomar.Add((AdwSymptomsjukdom)kregOrganDataParameter.DataObject);
				}
			}
			return selectedSjukdomar;
		}
    }
}
