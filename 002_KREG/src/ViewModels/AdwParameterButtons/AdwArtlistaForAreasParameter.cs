/*
 * Shows all species lists for areas, sorted by name, in a single-choice overlay and returns the
 * chosen list.
 */
using System;
using System.Linq;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Services;
using KREG.Services.Interfaces;
using KREG.View.Overlays;

namespace KREG.ViewModels.AdwParameterButtons
{
    public static class AdwArtlistaForAreasParameter
    {
        public static AdwArtlistaOmrade SelectArtlista(AdwArtlistaOmrade currentAdwArtlista)
        {
            var artListaOmradeList = App.Contanier.GetInstance<IAdwArtlistaOmradeService>().GetAll().Select(artLista =>
                new Tuple<string, string, object>(artLista.ArtListaOmradeNamn, artLista.ArtListaOmradeInfo, artLista)).OrderBy(i => i.Item1).ToList();

            // A null current list passes a null preselected item instead of a tuple.
            var overlay = new ChoiceOverlay(new ChoiceOverlayData(ChoiceOverlayNames.ArtLista.GetDisplayName(), artListaOmradeList,
                currentAdwArtlista != null ? new Tuple<string, string, object>(currentAdwArtlista.ArtListaOmradeNamn, currentAdwArtlista.ArtListaOmradeInfo, currentAdwArtlista) : null, false), 
                ColorCoding.None) { ShowInTaskbar = false };

            overlay.ShowDialog();
            // There is no fallback to currentAdwArtlista: a null result, or an Item3 that is not
            // an AdwArtlistaOmrade, returns null.
            return overlay.GetResult()?.Item3 as AdwArtlistaOmrade;
        }
    }
}
