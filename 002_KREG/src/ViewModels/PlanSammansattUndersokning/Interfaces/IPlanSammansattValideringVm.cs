/*
 * Validation view model for a sammansatt undersokning: comment editing and check, delete prompt,
 * mall permission check, and ValidationControl setup and save, saveAsMall defaulting to false.
 */
using KREG.View.UserControls;

namespace KREG.ViewModels.PlanSammansattUndersokning.Interfaces
{
    public interface IPlanSammansattValideringVm
    {
        #region FUNCTIONS

        void DisplayAndEditComment();

        void AskForDelete();

        bool CheckIfCommentExists();

        bool CheckIfLoggedInUserIsAllowedToSparaMall();

        void Save(ValidationControl validationControl, bool saveAsMall = false);

        void InitValidationControl(ValidationControl validationControl);

        #endregion FUNCTIONS
    }
}
