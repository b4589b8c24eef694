using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using KREG.Common;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Common.Settings;
using KREG.Models;
using KREG.Services.Interfaces;
using KREG.View;
using KREG.View.Login;
using KREG.View.MainMenu;
using KREG.View.Overlays;
using KREG.ViewModels.Common;
using KREG.ViewModels.Common.Interfaces;
using Microsoft.Win32;
using PropertyChanged;

namespace KREG.ViewModels.Login
{
    /// <summary>
    /// Backs the login canvas: the users of the chosen role, the password login through
    /// LoginOverlay, the change of role, and the restore of a missing database.
    /// The person and role services need the database, so they are taken from the container only
    /// when used; the view model is also built when there is no database.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class LoginVm : ILoginVm
    {
        private const string TitleForRestore = "Återställ KREG:s databas från backup";
        private const string RestoreOk = "KREG:s databas är återställd";
        private const string RestoreNotOk = "Fel vid återställning av KREG:s databas \n";

        private readonly ISessionHandler SessionHandler;
        private readonly IKregSettings KregSettings;
        private readonly IHandleApplicationShutdown HandleApplicationShutdown;
        private readonly IUserAuthenticatorService UserAuthenticatorService;

        public ObservableCollection<AdwPerson> MostFrequentUsers { get; set; } = new ObservableCollection<AdwPerson>();

        /// <summary>
        /// The display name of the role the user logs in as; the session gets it at login.
        /// </summary>
        public string Role { get; set; }

        public LoginVm(ISessionHandler sessionHandler, IKregSettings kregSettings,
                       IHandleApplicationShutdown handleApplicationShutdown, IUserAuthenticatorService userAuthenticatorService)
        {
            SessionHandler = sessionHandler;
            KregSettings = kregSettings;
            HandleApplicationShutdown = handleApplicationShutdown;
            UserAuthenticatorService = userAuthenticatorService;

            // Without a database there are no users or roles to offer; only restore is.
            if (SessionHandler.NoDb) return;

            Role = GetLoginRoles().FirstOrDefault();
            MostFrequentUsers = new ObservableCollection<AdwPerson>(GetAdwPersonService().GetMostFrequentUsersByRole(Role));
        }

        /// <summary>
        /// Each press moves on to the next role that the database holds, and round to the first.
        /// </summary>
        public void ChangeRole()
        {
            var roles = GetLoginRoles();
            if (roles.Count == 0) return;

            Role = roles[(roles.IndexOf(Role) + 1) % roles.Count];
            MostFrequentUsers = new ObservableCollection<AdwPerson>(GetAdwPersonService().GetMostFrequentUsersByRole(Role));
        }

        /// <summary>
        /// Called by LoginOverlay once the password is accepted (at once in a debug session).
        /// </summary>
        public void CompleteLogin(AdwPerson user)
        {
            // The sign-in time orders the most frequent users at the next login.
            user.PersSenastaktiv = DateTime.Now;
            App.UnitOfWork.Complete();
            SessionHandler.User = user;
            SessionHandler.Role = Role;
            ContentSwitcher.BannerTransition(new MainMenuBanner(SessionHandler, KregSettings, HandleApplicationShutdown));
        }

        public void LoginUser(AdwPerson user)
        {
            new LoginOverlay(this, UserAuthenticatorService, KregSettings, user) { ShowInTaskbar = false }.ShowDialog();
        }

        /// <summary>
        /// Replaces the most frequent users with every available user of the role.
        /// </summary>
        public void ShowAllUsers()
        {
            MostFrequentUsers = new ObservableCollection<AdwPerson>(GetAdwPersonService().GetAllUsersByRole(Role));
        }

        /// <summary>
        /// Restores the local database from a backup file the user picks, then connects again and
        /// shows a new login. The backup service reports success with an empty text.
        /// </summary>
        public void RestoreDB()
        {
            var kregBackupDatabaseService = App.Contanier.GetInstance<IKregBackupDatabaseService>();
            var dlg = new OpenFileDialog
            {
                Title = TitleForRestore,
                DefaultExt = kregBackupDatabaseService.GetFilenameExtension(),
                Filter = kregBackupDatabaseService.GetFileNameFilter()
            };
            if (dlg.ShowDialog() != true) return;

            HandleCursor.SetBusyState();
            var restoreMessage = kregBackupDatabaseService.Restore(dlg.FileName, SessionHandler.KregCurrentConnectionString, SessionHandler.LocalMasterConnectionString);
            if (restoreMessage != string.Empty)
            {
                new MessageOverlay(RestoreNotOk + restoreMessage, MessageSeverity.Error) { ShowInTaskbar = false }.ShowDialog();
                return;
            }

            new MessageOverlay(RestoreOk, MessageSeverity.Information) { ShowInTaskbar = false }.ShowDialog();
            App.CreateSession(false);
        }

        /// <summary>
        /// The roles the program knows (by display name) that the database also holds.
        /// </summary>
        private static List<string> GetLoginRoles()
        {
            var adwRollService = App.Contanier.GetInstance<IAdwRollService>();
            return Enum.GetValues(typeof(SessionRole)).Cast<SessionRole>()
                .Select(role => role.GetDisplayName())
                .Distinct()
                .Where(name => adwRollService.GetRollByRoleName(name) != null)
                .ToList();
        }

        private static IAdwPersonService GetAdwPersonService()
        {
            return App.Contanier.GetInstance<IAdwPersonService>();
        }
    }
}
