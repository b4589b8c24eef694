/*
 * Lists the fishing templates for the given survey types, each with its area name as the second
 * line. Returns the user's choice or the current template.
 */
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Services;
using KREG.Services.Interfaces;
using KREG.View.Overlays;
using System.Collections.Generic;
using System.Linq;

namespace KREG.ViewModels.AdwParameterButtons
{
    public class AdwFiskeMallParameter
    {
        public static AdwFiskeMall SelectFiskeMall(AdwFiskeMall currentFiskeMall, IEnumerable<Undersokningstyp> undersokningstyper)
        {
            var fiskeMallService = App.Contanier.GetInstance<IAdwFiskeMallService>();

            var fiskeMallList = fiskeMallService.GetAllMallarForUndersokningstyper(undersokningstyper);

            // currentFiskeMall may be null; the null-conditional reads then give a preselected
            // tuple with null texts.
            var overlay = new ChoiceOverlay(new ChoiceOverlayData(ChoiceOverlayNames.FiskeMall.GetDisplayName(),
                fiskeMallList.Select(s => new System.Tuple<string, string, object>(s.Namn, s.AdwArea.AreaNamn, s)).ToList(),
                new System.Tuple<string, string, object>(currentFiskeMall?.Namn, currentFiskeMall?.AdwArea.AreaNamn, currentFiskeMall)), ColorCoding.None) { ShowInTaskbar = false };

            overlay.ShowDialog();
            // A direct cast is used, so an Item3 of another type throws InvalidCastException
            // instead of falling back.
            return (AdwFiskeMall)overlay.GetResult()?.Item3 ?? currentFiskeMall;
        }
    }
}
