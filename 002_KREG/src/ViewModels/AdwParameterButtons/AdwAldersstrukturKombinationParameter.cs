/*
 * Lets the user pick an age-structure combination from those attached to the given individual
 * sample, using a modal checkbox overlay. Entries are sorted by id, and the one matching the
 * current value starts checked. The method returns the data object of the first checked entry, or
 * null when the overlay gives no result or nothing is checked.
 */
using KREG.View.Overlays;
using System;
using System.Linq;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;

namespace KREG.ViewModels.AdwParameterButtons
{
    public static class AdwAldersstrukturKombinationParameter
    {
        /// <summary>
        /// The enum is compared by its integer value, so a current value whose underlying number is
        /// 3 pre-checks the entry with id 3.
        /// </summary>
        public static AdwAldersstrukturKombination SelectAldersstruktur(KregIndividProv kregIndividProv, AldersstrukturKombination cutrrentAldersstrukturKombination)
        {

            //Remove SAS-kombination for now!
            var items = kregIndividProv.AdwAldersstruktur.AdwAldersstrukturKombinationer
                .Where(w => w.AldersstrukturKombinationId != 32)
                .OrderBy(o => o.AldersstrukturKombinationId)
                .Select(alderStrukturKombination => new CheckBoxOverlayData
                {
                    Name = alderStrukturKombination.AldersstrukturKombination,
                    DataObject = alderStrukturKombination,
                    IsSelected = alderStrukturKombination.AldersstrukturKombinationId.Equals((int)cutrrentAldersstrukturKombination)
                }).ToList();

            var overlay = new CheckBoxOverlay(CheckboxInputOverlayNames.AldersstrukturKombination.GetDisplayName(), items)
            {
                ShowInTaskbar = false
            };
            overlay.ShowDialog();

            var result = overlay.GetResult();
            // If several entries come back checked, the first one in the returned list wins.
            return (AdwAldersstrukturKombination)result?.FirstOrDefault(k => k.IsSelected)?.DataObject;
        }
    }
}
