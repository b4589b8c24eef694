/*
 * Lets the user choose a catch type from those belonging to the fishing event with id fiskeId, and
 * returns the choice or null. When onlyForBioprov is set, a business rule first narrows the types
 * to those usable for biological samples.
 */
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Services;
using KREG.Services.Interfaces;
using KREG.View.Overlays;
using System.Linq;
using KREG.BusinessRules.Rules;

namespace KREG.ViewModels.AdwParameterButtons
{
    public static class AdwFangsttypParameter
    {
        public static AdwFangstyp SelectFangsttyp(AdwFangstyp currentAdwFangsttyp, int fiskeId, bool onlyForBioprov = false)
        {
            var fangstTyper = App.Contanier.GetInstance<IKregFiskeService>().Get(fiskeId).AdwFangsttyper;

            if (onlyForBioprov)
            {
                fangstTyper = BussinesRulesRegisterBiologiskLängdklass.GetFangsttyperForBioProv(fangstTyper).ToList();
            }

            // Catch types have no second text, so an empty string fills that column.
            var fangstTypList = fangstTyper.Select(f => new System.Tuple<string, string, object>(f.FangtypNamn, "", f)).ToList();
            var fangstTypCurrentItem = currentAdwFangsttyp != null ? new System.Tuple<string, string, object>(currentAdwFangsttyp.FangtypNamn, "", currentAdwFangsttyp) : null;

            var overlay = new ChoiceOverlay(new ChoiceOverlayData(ChoiceOverlayNames.FangstTyp.GetDisplayName(), fangstTypList, fangstTypCurrentItem, false), 
                                                ColorCoding.None) { ShowInTaskbar = false };

            overlay.ShowDialog();
            // Unlike most selectors here, a missing result returns null rather than the current
            // type.
            return overlay.GetResult()?.Item3 as AdwFangstyp;
        }
    }
}
