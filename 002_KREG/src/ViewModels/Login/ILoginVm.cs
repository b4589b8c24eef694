/*
 * Login view model contract: a MostFrequentUsers collection, a Role string, role changing, logging
 * in and completing login for an AdwPerson, listing all users and restoring the database.
 */
using KREG.Models;
using System.Collections.ObjectModel;

namespace KREG.ViewModels.Login
{
    public interface ILoginVm
    {
        #region PROPERTIES

        ObservableCollection<AdwPerson> MostFrequentUsers { get; set; }

        string Role { get; set; }

        #endregion PROPERTIES

        #region FUNCTIONS

        void ChangeRole();

        void CompleteLogin(AdwPerson user);

        void LoginUser(AdwPerson user);

        void ShowAllUsers();

        void RestoreDB();

        #endregion FUNCTIONS
    }
}
