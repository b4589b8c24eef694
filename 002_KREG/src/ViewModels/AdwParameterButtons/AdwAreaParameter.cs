/*
 * Lets the user choose an area from all areas sorted by name, with each area's code as the second
 * line. Returns the pick or the current area.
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
    public class AdwAreaParameter
    {
        public static AdwArea SelectArea(AdwArea currentArea)
        {
            var areaList = App.Contanier.GetInstance<IAdwAreaService>().GetAllOrderByName();

            var overlay = new ChoiceOverlay(new ChoiceOverlayData(ChoiceOverlayNames.Area.GetDisplayName(),
                areaList.Select(a => new System.Tuple<string, string, object>(a.AreaNamn, a.AreaKod, a)).ToList(),
                new System.Tuple<string, string, object>(currentArea.AreaNamn, currentArea.AreaKod, currentArea)), ColorCoding.None) { ShowInTaskbar = false};

            overlay.ShowDialog();
            // If Item3 is not an AdwArea, the as-cast yields null and the current area is kept.
            return overlay.GetResult()?.Item3 as AdwArea ?? currentArea;
        }
    }
}
