/*
 * Lets the user pick a species, either from a caller-supplied list or from the service's default
 * list, and returns the pick or the current species.
 */
using System.Collections.Generic;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Services;
using KREG.Services.Interfaces;
using KREG.View.Overlays;
using System.Linq;

namespace KREG.ViewModels.AdwParameterButtons
{
    public class AdwArtParameter
    {
        private const int DefaultArt = -1;
        public static AdwArtbestamning SelectArt(AdwArtbestamning currentAdwArt = null, IEnumerable<AdwArtbestamning> customArtlist = null )
        {
            var adwArtService = App.Contanier.GetInstance<IAdwArtService>();

            // With no current species, the entry with id -1 from the service becomes both the
            // preselected item and the fallback result.
            currentAdwArt ??= adwArtService.Get(DefaultArt);

            // A non-null customArtlist replaces the service list entirely, even when it is empty.
            var artList = customArtlist ?? adwArtService.GetAllArterExceptBifangstOrderByName();

            var overlay = new ChoiceOverlay(new ChoiceOverlayData(ChoiceOverlayNames.Art.GetDisplayName(),
                artList.Select(s => new System.Tuple<string, string, object>(s.ArtbestNamn, s.ArtLatin, s)).ToList(),
            new System.Tuple<string, string, object>(currentAdwArt.ArtbestNamn, currentAdwArt.ArtLatin, currentAdwArt)), ColorCoding.None) { ShowInTaskbar = false };

            overlay.ShowDialog();
            return overlay.GetResult()?.Item3 as AdwArtbestamning ?? currentAdwArt;
        }
    }
}
