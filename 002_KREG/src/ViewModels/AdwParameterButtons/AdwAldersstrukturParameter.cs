/*
 * Shows every age structure, in the order the service returns them, in a single-choice overlay
 * with the current one preselected. Returns the choice, or the current value.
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
    public static class AdwAldersstrukturParameter
    {
        public static AdwAldersstruktur SelectAldersstruktur(AdwAldersstruktur currentAdwAldersstruktur)
        {
            var aldersstrukturList = App.Contanier.GetInstance<IAdwAldersstrukturService>().GetAllAldersstrukturerOrderBySortering().ToList();

            // Each row holds a name, an info text and the object itself, and GetResult hands the
            // object back as Item3. currentAdwAldersstruktur is dereferenced here, so it must not
            // be null.
            var overlay = new ChoiceOverlay(new ChoiceOverlayData(ChoiceOverlayNames.Aldersstruktur.GetDisplayName(),
                aldersstrukturList.Select(s => new System.Tuple<string, string, object>(s.AldersstrukturNamn, s.AldersstrukturInfo, s)).ToList(),
                new System.Tuple<string, string, object>(currentAdwAldersstruktur.AldersstrukturNamn, currentAdwAldersstruktur.AldersstrukturInfo, currentAdwAldersstruktur)), ColorCoding.None) { ShowInTaskbar = false };

            overlay.ShowDialog();
            // Keeps the current value if GetResult returns null.
            return overlay.GetResult()?.Item3 as AdwAldersstruktur ?? currentAdwAldersstruktur;
        }
    }
}
