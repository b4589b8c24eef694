/*
 * Lets the user pick an AdwUndersokplan from every plan the service returns, sorted by UplanNamn,
 * in a modal ChoiceOverlay with the current plan preselected.
 */
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Services.Interfaces;
using KREG.View.Overlays;
using KREG.Common.Enums;
using System.Linq;



namespace KREG.ViewModels.AdwParameterButtons
{
    public class AdwUndersokningsplanParameter
    {        
        public static AdwUndersokplan SelectUndersokningsplan(AdwUndersokplan currentUndersokplan)
        {
            var uPlans = App.Contanier.GetInstance<IAdwUndersokPlanService>().GetAll().OrderBy(u => u.UplanNamn);  

            var overlayData = new ChoiceOverlayData(ChoiceOverlayNames.Undersökningsplan.GetDisplayName(), uPlans.Select(u => new System.Tuple<string, string, object>(u.UplanNamn, u.UplanSubnamn, u)).ToList(),
                new System.Tuple<string, string, object>(currentUndersokplan.UplanNamn, currentUndersokplan.UplanSubnamn, currentUndersokplan), false);
            var inst = new ChoiceOverlay(overlayData, ColorCoding.Standard) { ShowInTaskbar = false };

            inst.ShowDialog();

            // On a cancel, or when the result carries no AdwUndersokplan, the current plan is
            // returned, so the caller always gets a plan back.
            return inst.GetResult()?.Item3 as AdwUndersokplan ?? currentUndersokplan;
        }          
    }
}
