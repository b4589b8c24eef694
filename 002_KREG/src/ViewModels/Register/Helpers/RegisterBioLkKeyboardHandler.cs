/*
 * Colours the length-class buttons of a keyboard control from image data entries that cover either
 * one class (no maximum) or a range of classes. Both public methods decide whether a class belongs
 * to a range or stands alone, then pass it to UpdateSingleButton_Total, which picks a danger,
 * success or standard style for one button or, when expanding, ten millimetre buttons.
 * UpdateAllButtonColors styles every listed class; UpdateSingleAndInterval restyles one class and
 * its range.
 */
using KREG.Common.Extensions;
using KREG.View.UserControls;
using KREG.View.UserControls.Interfaces;
using KREG.XAML.Enums;
using System.Collections.Generic;
using System.Linq;

namespace KREG.ViewModels.Register.Helpers
{
    public static class RegisterBioLkKeyboardHandler
    {
        /// <summary>
        /// Branches are checked in order and the first match wins: with interval false and a single
        /// entry whose EnoughForTotal is true, totalAverageIsTooFar is true, so the danger style is
        /// applied before the success branch.
        /// </summary>
        private static void UpdateSingleButton_Total(ILkKeyboardControl lkKeyboardControl, bool expandFromCmClassToMmButtons, List<MalbildData> malbildData, int lk, bool interval = false, bool completeInterval = false)
        {
            // A single entry has LangdklassMin equal to lk and a null LangdklassMax; an interval
            // call counts as having data even without one.
            var hasBildData = malbildData.FirstOrDefault(m => m.LangdklassMin == lk && !m.LangdklassMax.HasValue) != null || interval;
            var goodAverage = malbildData.FirstOrDefault(m => m.LangdklassMin == lk && !m.LangdklassMax.HasValue)?.EnoughForTotal == true || (interval && completeInterval);
            var totalAverageIsTooFar = (malbildData.FirstOrDefault(m => m.LangdklassMin == lk && !m.LangdklassMax.HasValue) == null && completeInterval)
                || (malbildData.FirstOrDefault(m => m.LangdklassMin == lk && !m.LangdklassMax.HasValue)?.EnoughForTotal == true && completeInterval)
                || (malbildData.FirstOrDefault(m => m.LangdklassMin == lk && !m.LangdklassMax.HasValue)?.EnoughForTotal == true && !interval);
            // When expanding, class 12 maps to buttons 120 through 129; otherwise only button 12
            // is styled.
            int i_from_cmClass = expandFromCmClassToMmButtons ? ConvertCmtoMm(lk) : lk;
            int i_to_cmClass = expandFromCmClassToMmButtons ? ConvertCmtoMm(lk) + 9 : lk;
            for (int i = i_from_cmClass; i <= i_to_cmClass; i++)
            {
                if (hasBildData && totalAverageIsTooFar)
                    lkKeyboardControl.SetButtonStyle(i, ButtonStyle.DangerButton.GetDisplayName());

                else if (hasBildData && goodAverage)
                    lkKeyboardControl.SetButtonStyle(i, ButtonStyle.SuccessButton.GetDisplayName());

                else if (hasBildData && !goodAverage && !totalAverageIsTooFar)
                    lkKeyboardControl.SetButtonStyle(i, ButtonStyle.DangerButton.GetDisplayName());

                else if (!hasBildData)
                    lkKeyboardControl.SetButtonStyle(i, ButtonStyle.StandardButton.GetDisplayName());
            }
        }

        public static void UpdateSingleAndInterval(ILkKeyboardControl lkKeyboardControl, bool expandFromCmClassToMmButtons, List<MalbildData> malbildData, int lk)
        {
            // Entries with a null LangdklassMax never match, because lifted comparisons with null
            // are false, so only a covering range is found.
            var interval = malbildData.FirstOrDefault(m => m.LangdklassMin <= lk && m.LangdklassMax >= lk);

            if (interval != null && interval.LangdklassMax != null)
                // Interval
                for (int i = (int)interval.LangdklassMin; i <= (int)interval.LangdklassMax; i++)
                {
                    UpdateSingleButton_Total(lkKeyboardControl, expandFromCmClassToMmButtons, malbildData, i, true, interval.EnoughForTotal);
                }
            else
                // Single
                UpdateSingleButton_Total(lkKeyboardControl, expandFromCmClassToMmButtons, malbildData, lk);
        }

        public static void UpdateAllButtonColors(ILkKeyboardControl lkKeyboardControl, List<MalbildData> malbildsLista, bool expandFromCmClassToMmButtons)
        {
            // Classes already styled through a range, so single entries for them are skipped below
            // and keep the range's style.
            var markedList = new List<int>();

            // Intervals
            foreach (var klassMalbild in malbildsLista.Where(m => m.LangdklassMax != null))
            {
                for (int i = (int)klassMalbild.LangdklassMin; i <= (int)klassMalbild.LangdklassMax; i++)
                {
                    UpdateSingleButton_Total(lkKeyboardControl, expandFromCmClassToMmButtons, malbildsLista.ToList(), i, true, klassMalbild.EnoughForTotal);
                    markedList.Add(i);
                }
            }

            // Singles
            foreach (var klassMalbild in malbildsLista.Where(m => m.LangdklassMax == null))
            {
                if (!markedList.Contains((int)klassMalbild.LangdklassMin))
                    UpdateSingleButton_Total(lkKeyboardControl, expandFromCmClassToMmButtons, malbildsLista.ToList(), (int)klassMalbild.LangdklassMin);
            }
        }

        private static int ConvertCmtoMm(int cm)
        {
            return cm * 10;
        }
    }
}
