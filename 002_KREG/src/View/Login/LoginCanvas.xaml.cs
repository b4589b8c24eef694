/*
 * Login page whose grid binds to the login view model and whose buttons pass user login, the full
 * user list, role change and database restore to it. Which buttons show, and whether they act,
 * depends on the session. Without a database only restore is visible, and the login, more-users
 * and role handlers return early. The clone button either opens the clone dialog or leaves clone
 * mode, and its caption is picked once in the constructor from the session mode.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using KREG.Common;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Common.Settings;
using KREG.Services.Interfaces;
using KREG.View.Interface;
using KREG.ViewModels.Common;
using KREG.ViewModels.Common.Interfaces;
using KREG.ViewModels.Login;

namespace KREG.View.Login
{
    public partial class LoginCanvas : Page, ICanvas
    {
        private const string KlonLage = "Klonläge";
        public IBanner HomeBanner { get; set; }
        private const string AvslutaKlonlage = "Avsluta Klonläge";
        private readonly ISessionHandler Sessionhandler;
        private readonly IKregSettings KregSettings;
        private readonly IUserAuthenticatorService UserAuthenticatorService;
        private readonly IEncryptionService EncryptionService;
        private readonly ILoginVm loginVm;
        private readonly IHandleApplicationShutdown HandleApplicationShutdown;

        public LoginCanvas(ISessionHandler sessionhandler, IBanner homeBanner, ILoginVm loginVm, IKregSettings kregSettins, IUserAuthenticatorService userAuthenticatorService, IEncryptionService encryptionService, IHandleApplicationShutdown handleApplicationShutdown)
        {
            this.Sessionhandler = sessionhandler;
            this.KregSettings = kregSettins;
            this.UserAuthenticatorService = userAuthenticatorService;
            this.EncryptionService = encryptionService;
            this.HandleApplicationShutdown = handleApplicationShutdown;
            this.loginVm = loginVm;
            this.HomeBanner = homeBanner;
            InitializeComponent();
            MainGrid.DataContext = loginVm;
            // The session mode is a string compared with the display name of the Nermiljo enum
            // value; any other mode gets the clone caption, and Nermiljo gets the leave-clone
            // caption.
            this.BtnCloneTxt.Text = this.Sessionhandler.Mode != SessionMode.Nermiljo.GetDisplayName() ? KlonLage : AvslutaKlonlage;
            SetButtonVisibility();
        }

        private void SetButtonVisibility()
        {
            // Hidden keeps each button's layout space, so the bar does not shift whether the
            // database is present or missing.
            if (Sessionhandler.NoDb)
            {
                this.BtnMoreUsers.Visibility = Visibility.Hidden;
                this.BtnRestore.Visibility = Visibility.Visible;
                this.BtnRole.Visibility = Visibility.Hidden;
            }
            else
            {
                this.BtnMoreUsers.Visibility = Visibility.Visible;
                this.BtnRestore.Visibility = Visibility.Hidden;
                this.BtnRole.Visibility = Visibility.Visible;
            }
        }

        public bool CloseRoutine()
        {
            throw new NotSupportedException();
        }

        private void Btn_Login_User_Click(object sender, RoutedEventArgs e)
        {
            if (Sessionhandler.NoDb)
                return;

            HandleCursor.SetBusyState();
            // The person comes from the clicked button's CommandParameter; if the sender is not a
            // Button or the parameter is not an AdwPerson, null is passed to the view model.
            loginVm.LoginUser((sender as Button)?.CommandParameter as Models.AdwPerson);
        }

        private void Btn_MoreUsers_Click(object sender, RoutedEventArgs e)
        {
            if (Sessionhandler.NoDb) return;
            HandleCursor.SetBusyState();
            this.loginVm.ShowAllUsers();
        }

        /// <summary>
        /// Outside clone mode (Nermiljo, set when connected to another unit) this opens the clone
        /// dialog as a modal, also without a local database; in clone mode it leaves it by
        /// resetting the content switcher.
        /// </summary>
        private void Btn_CloneUnit(object sender, RoutedEventArgs e)
        {
            if (Sessionhandler.Mode != SessionMode.Nermiljo.GetDisplayName())
            {
               new CloneOverlay(Sessionhandler, KregSettings, EncryptionService, HandleApplicationShutdown) {ShowInTaskbar = false}.ShowDialog();
            }
            else
            {
                HandleCursor.SetBusyState();
                ContentSwitcher.Reset();
            }
        }


        private void Btn_RoleClick(object sender, RoutedEventArgs e)
        {
            if (Sessionhandler.NoDb) return;
            HandleCursor.SetBusyState();
            this.loginVm.ChangeRole();
        }

        private void BtnRestore_OnClick(object sender, RoutedEventArgs e)
        {
            // Unlike the other handlers, this one runs with no database check and no busy cursor;
            // it is the one action the visibility rules show when no database is loaded.
            loginVm.RestoreDB();
        }
    }
}
