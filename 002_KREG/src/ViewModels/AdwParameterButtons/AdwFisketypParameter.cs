/*
 * Shows all fishing types sorted by name, with their info text, in a single-choice overlay.
 * Returns the chosen type or the current one.
 */
using System.Linq;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Services;
using KREG.Services.Interfaces;
using KREG.View.Overlays;

namespace KREG.ViewModels.AdwParameterButtons
{
    public class AdwFisketypParameter
    {
        public static AdwFisketyp SelectFisketyp(AdwFisketyp currentFisketyp)
        {
            var adwFisketyp = App.Contanier.GetInstance<IAdwFiskeTypService>().GetAll();

            // currentFisketyp's fields are read directly, so a null current type throws here.
            var overlay = new ChoiceOverlay(new ChoiceOverlayData(ChoiceOverlayNames.FiskeTyp.GetDisplayName(),
                adwFisketyp.OrderBy(f => f.FisketypNamn).Select(f => new System.Tuple<string, string, object>(f.FisketypNamn, f.FisketypInfo, f)).ToList(),
                new System.Tuple<string, string, object>(currentFisketyp.FisketypNamn, currentFisketyp.FisketypInfo, currentFisketyp)), ColorCoding.None) { ShowInTaskbar = false };

            overlay.ShowDialog();
            return overlay.GetResult()?.Item3 as AdwFisketyp ?? currentFisketyp;
        }
    }
}
