/*
 * Lets the user pick an AdwVegetationslistaOmrade in a modal ChoiceOverlay. The items list Omrade
 * and Info and are sorted by Omrade.
 */
using System.Linq;
using KREG.Common.Extensions;
using KREG.View.Overlays;
using KREG.Common.Enums;
using KREG.Services.Interfaces;
using KREG.Models;

namespace KREG.ViewModels.AdwParameterButtons
{
    public static class AdwVegetationArtlistaForOmradeParameter
    {
        public static AdwVegetationslistaOmrade SelectVegetationslistaOmrade(AdwVegetationslistaOmrade currentAdwVegetationslistaOmrade)
        {
            var vegetationslistaomraden = App.Contanier.GetInstance<IAdwVegetationArtlistaOmradeService>().GetAll().Select(AdwVegetaionArtLista => new System.Tuple<string, string, object>(AdwVegetaionArtLista.Omrade, AdwVegetaionArtLista.Info, AdwVegetaionArtLista)).OrderBy(i => i.Item1).ToList();

            var overlayData = new ChoiceOverlayData(ChoiceOverlayNames.VegetationslistaOmrade.GetDisplayName(), vegetationslistaomraden,
                currentAdwVegetationslistaOmrade != null ? new System.Tuple<string, string, object>(currentAdwVegetationslistaOmrade.Omrade, currentAdwVegetationslistaOmrade.Info, currentAdwVegetationslistaOmrade) : null, false);
            var inst = new ChoiceOverlay(overlayData, ColorCoding.Standard) { ShowInTaskbar = false };

            inst.ShowDialog();

            // Unlike the plan picker, a cancel returns null rather than the current value, so
            // callers must handle null.
            return inst.GetResult() != null ? inst.GetResult().Item3 as AdwVegetationslistaOmrade : null;
        }
    }
}
