/*
 * Offers the yearly surveys in a single-choice overlay and returns the pick or the current survey.
 * Each survey is shown as a year-and-name title plus an area, gear and status line. When fiskeAr
 * has a value, only surveys of that year are listed. FormatItem1 and FormatItem2 build the two
 * text columns for both the list rows and the preselected item.
 */
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Services;
using KREG.Services.Interfaces;
using KREG.View.Overlays;
using System.Linq;
using System.Text;

namespace KREG.ViewModels.AdwParameterButtons
{
    public class AdwArsundersokningParameter
    {
        /// <summary>
        /// Shown in both columns for the entry whose id is -1, in place of its field values.
        /// </summary>
        private const string NoSelection = "-"; 
        public static AdwArsUndersokning SelectArsUndersokning(AdwArsUndersokning currentAdwArsUndersokning, int? fiskeAr)
        {
            // Both branches order by ArsUndersokningId, and a null fiskeAr lists every survey.
            var list = fiskeAr != null ? 
                        App.Contanier.GetInstance<IAdwArsUndersokningService>().GetAll().Where(w => w.ArsUndersokningAr == fiskeAr).OrderBy(s => s.ArsUndersokningId) : 
                        App.Contanier.GetInstance<IAdwArsUndersokningService>().GetAll().OrderBy(s => s.ArsUndersokningId);

            var overlay = new ChoiceOverlay(new ChoiceOverlayData(ChoiceOverlayNames.ArsUndersokning.GetDisplayName(),
                list.Select(s => new System.Tuple<string, string, object>(FormatItem1(s), FormatItem2(s), s)).ToList(),
                new System.Tuple<string, string, object>(FormatItem1(currentAdwArsUndersokning), FormatItem2(currentAdwArsUndersokning), currentAdwArsUndersokning)),
                ColorCoding.None) { ShowInTaskbar = false };

            overlay.ShowDialog();
            return overlay.GetResult()?.Item3 as AdwArsUndersokning ?? currentAdwArsUndersokning;
        }

        private static string FormatItem1(AdwArsUndersokning adwArsUndersokning)
        {
            if (adwArsUndersokning.ArsUndersokningId == -1)
            {
                return NoSelection;
            }

            // Year and name are joined by one space, so year Y and name N give "Y N".
            var sb = new StringBuilder();
            sb.Append(adwArsUndersokning.ArsUndersokningAr.ToString());
            sb.Append(" ");
            sb.Append(adwArsUndersokning.ArsUndersokningNamn);

            return sb.ToString();
        }

        private static string FormatItem2(AdwArsUndersokning adwArsUndersokning)
        {
            if (adwArsUndersokning.ArsUndersokningId == -1)
            {
                return NoSelection;
            }

            // For example, area A with code 1, gear G with code 2 and status S give "A (1), G (2),
            // [Status: S]".
            var sb = new StringBuilder();
            sb.Append(adwArsUndersokning.ArsUndersokningAreaNamn);
            sb.Append(" (");
            sb.Append(adwArsUndersokning.ArsUndersokningAreaKod);
            sb.Append("), ");
            sb.Append(adwArsUndersokning.ArsUndersokningRedskapNamn);
            sb.Append(" (");
            sb.Append(adwArsUndersokning.ArsUndersokningRedskapKod);
            sb.Append("), [Status: ");
            sb.Append(adwArsUndersokning.ArsUndersokningStatusNamn);
            sb.Append("]");

            return sb.ToString();
        }
    }
}
