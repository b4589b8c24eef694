/*
 * Plan validation view model: asks to delete, edits and checks a comment, checks mall permission
 * for the logged-in user, and sets up and saves through a ValidationControl, saveAsMall defaulting
 * to false.
 */
using KREG.Models;
using KREG.View.UserControls;

namespace KREG.ViewModels.Plan.Interfaces
{
    public interface IPlanValideringVm
    {
        #region FUNCTIONS

        void AskForDelete();

        void DisplayAndEditComment();

        void Save(ValidationControl validationControl, bool saveAsMall = false);

        bool CheckIfCommentExists();

        bool CheckIfLoggedInUserIsAllowedToSparaMall();

        void InitValidationControl(ValidationControl validationControl);

        #endregion FUNCTIONS
    }
}
