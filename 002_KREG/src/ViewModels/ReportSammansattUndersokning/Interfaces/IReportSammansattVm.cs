/*
 * Sammansatt report view model: kvalitetsblankett loading and editing, faltansvarig change,
 * delete, a selection check and validated export to Kul.
 */
using KREG.Models;
using KREG.View.UserControls;

namespace KREG.ViewModels.ReportSammansattUndersokning.Interfaces
{
    public interface IReportSammansattVm
    {
        #region FUNCTIONS

        void LoadKvalitetsBlankett(KavlitetsBlankettControl kavlitetsBlankettControl);

        void ChangeFaltansvarig(AdwPerson changedUtforare);

        /// <summary>
        /// Both arguments are optional, index 0 and value false by default.
        /// </summary>
        void CreateOrUpdateKvalitetBlankett(int indexToUpdate = 0, bool indexValue = false);

        bool DeleteSelected();

        bool CheckIfSammansattUndersokningIsSelected();

        void ValidateAndExportSammansattUndersokningToKul();

        #endregion FUNCTIONS
    }
}
