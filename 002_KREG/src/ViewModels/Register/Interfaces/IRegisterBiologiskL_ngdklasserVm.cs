/*
 * View model for registering langdklasser on a biologiskt prov: it holds the store flag, the
 * latest langdklass and sjukdom state and the selected KregBiologisktProv, and offers calls to
 * update, validate and remove langdklasser, add or clear weight, handle symptoms, skador and
 * comments, and refresh malbilder, the bar chart and button colours.
 */
using KREG.Models;
using KREG.View.UserControls;
using KREG.View.UserControls.Interfaces;

namespace KREG.ViewModels.Register.Interfaces
{
    public interface IRegisterBiologiskLängdklasserVm
    {
        #region PROPERTIES

        bool StoreFish { get; set; }

        KregBiologiskLangdklass LatestLangdklass { get; set; }

        bool LatestHasSjukdom { get; set; }

        KregBiologisktProv SelectedBiologisktProv { get; set; }

        #endregion PROPERTIES

        #region FUNCTIONS

        void SwitchToBiologisk();

        void DisplayAndEditComment();

        /// <summary>
        /// weight is a nullable decimal, so a call may pass no value.
        /// </summary>
        void AddProvvikt(decimal? weight);

        void UpdateStickprovSelected(bool stickprovSelected);

        int GetStartLangdklassForArt();

        /// <summary>
        /// Takes the concrete LkKeyboardControl, as does UpdateAllButtonColors, while RemoveLatest
        /// takes the ILkKeyboardControl interface.
        /// </summary>
        bool UpdateLangdklass(int langdklass, LkKeyboardControl lkKeyboardControl);

        AdwLangdstandard GetSelectedLangdstandard();

        void RemoveLatest(ILkKeyboardControl lkKeyboardControl);

        void SelectSymptom();

        void RefreshBarchart(LkBarChartControl langdklassBarChart);

        void ClearBiologisktProv();

        void RemoveBiologisktProv();

        /// <summary>
        /// reloadData is optional and false by default.
        /// </summary>
        void InitMalbildsLista(bool reloadData = false);

        bool ValidateLangdklass(int langdklass);

        void ValideraBioProv();

        void SelectSkador();

        void ToggleSparaSjukdom();

        bool RemoveLangdklasser();

        void CalculateWeight();

        bool GetStatusForGridSjukdom();

        bool SkadorExists();

        bool CheckIfBiologisktprovCommentExists();

        void UpdateAllButtonColors(LkKeyboardControl lkKeyboardControl);

        bool EnableMalbilder();

        void GetStickprov();

        void Reload();

        /// <summary>
        /// Takes the prov explicitly rather than reading SelectedBiologisktProv.
        /// </summary>
        void RefreshInfoData(KregBiologisktProv selectedBiologisktProv);

        void ClearWeight();

        bool GetStatusForGridVikt();

        void RefreshMalbilderLocal();

        bool FiskeHasPlannedSkadekontroll();

        string GetVikttyp();

        #endregion FUNCTIONS
    }
}
