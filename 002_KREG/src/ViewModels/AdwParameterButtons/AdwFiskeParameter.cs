/*
 * Lets the user pick a fishing event from the service's distinct events, sorted by name and shown
 * with their year. Returns the pick or the current event.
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
    public class AdwFiskeParameter
    {
        public static AdwFiske SelectFiske(AdwFiske currentFiske)
        {
            var adwFiskeService = App.Contanier.GetInstance<IAdwFiskeService>();
            var adwFiskeList = adwFiskeService.GetAllDistinct().OrderBy(f => f.FiskeNamn).ToList();

            // FiskeAr is turned into text for the second column. currentFiske is dereferenced, so
            // it must not be null.
            var overlay = new ChoiceOverlay(new ChoiceOverlayData(ChoiceOverlayNames.Fiske.GetDisplayName(),
                adwFiskeList.Select(f => new System.Tuple<string, string, object>(f.FiskeNamn, f.FiskeAr.ToString(), f)).ToList(),
                new System.Tuple<string, string, object>(currentFiske.FiskeNamn, currentFiske.FiskeAr.ToString(), currentFiske)),
                ColorCoding.None) { ShowInTaskbar = false };

            overlay.ShowDialog();

            return overlay.GetResult()?.Item3 as AdwFiske ?? currentFiske;
        }
    }
}
