/*
 * Report view model for a selected fiske: JSON export of the selection, validation and export to
 * Kul, kvalitetsblankett loading and editing, avvikelser, delete, utforare change, individ
 * insamlingar and comments per KommentarSubTyp.
 */
using KREG.Common.Enums;
using KREG.Models;
using KREG.View.UserControls;

namespace KREG.ViewModels.Rapport.Interface
{
    public interface IReportFiskeVm
    {
        #region FUNCTIONS

        string GetSelectedFiskeAsJson();

        void ValidateAndExportFiskeToKul();

        void LoadKvalitetsBlankett(KavlitetsBlankettControl kavlitetsBlankettControl);

        bool DeleteSelectedFiske();

        /// <summary>
        /// Both arguments are optional, index 0 and value false by default.
        /// </summary>
        void CreateOrUpdateKvalitetBlankett(int indexToUpdate = 0, bool indexValue = false);

        void LoadAvvikelser();

        bool CheckIfFiskeIsSelected();

        void ChangeUtforare(AdwPerson changedUtforare);

        void SelectIndividInsamlingar();

        void DisplayAndEditComment(KommentarSubTyp kommentarSubTyp);

        bool CheckIfCommentExists(KommentarSubTyp kommentarSubTyp);

        #endregion FUNCTIONS
    }
}
