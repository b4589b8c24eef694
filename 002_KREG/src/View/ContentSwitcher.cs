/*
 * Switches what the main window's frames show: the splash page, the login banner, the info page
 * and the canvas pages. ToSplashScreen either fades a splash page in and out before moving to the
 * login view or, when the session is in debug mode, goes straight there. BannerTransition sets a
 * banner together with its own default canvas. LogOut ends the session and then reuses
 * BannerTransition to return to the login banner. Every method works through App.MainWindow,
 * App.SessionHandler or App.CreateSession, so App must be set up before any of them is called.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using KREG.View.Interface;
using KREG.View.Login;
using KREG.ViewModels.Common;
using KREG.ViewModels.Common.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.View
{
    public static class ContentSwitcher
    {
        public static void ToSplashScreen()
        {
            // Runs when the fade storyboard completes. Besides building the login view, it empties
            // the splash frame and drops its back entry so the splash page is not kept in that
            // frame's history.
            void GoToLoginPage(object sender, EventArgs g)
            {
                HandleCursor.SetBusyState();
                IHandleApplicationShutdown shutdown = App.Contanier.GetInstance<IHandleApplicationShutdown>();
                BannerTransition(new LoginBanner(App.SessionHandler, shutdown, App.KregSettings));
                App.MainWindow.InfoFrame.Content = new InfoPage();
                App.MainWindow.SplashFrame.Content = null;
                App.MainWindow.SplashFrame.NavigationService.RemoveBackEntry();
            }
            // Debug mode skips the splash animation and builds the login banner and info page at
            // once.
            if (App.SessionHandler.Debug)
            {
                IHandleApplicationShutdown shutdown = App.Contanier.GetInstance<IHandleApplicationShutdown>();
                BannerTransition(new LoginBanner(App.SessionHandler, shutdown, App.KregSettings));
                App.MainWindow.InfoFrame.Content = new InfoPage();
            }
            else
            {
                SplashScreen s = new SplashScreen();
                App.MainWindow.SplashFrame.Content = s;
                // The page fades in over the first second and holds full opacity. The hide
                // animation then fades it out from second 2 to second 3, so Completed fires after
                // about 3 seconds.
                var showAnimation = new DoubleAnimation(0, 1, TimeSpan.FromSeconds(1), FillBehavior.HoldEnd) { BeginTime = TimeSpan.FromSeconds(0) };
                var hideAnimation = new DoubleAnimation(1, 0, TimeSpan.FromSeconds(1), FillBehavior.HoldEnd) { BeginTime = TimeSpan.FromSeconds(2) };
                HandleCursor.SetBusyState();
                Storyboard storyboard = new Storyboard();
                storyboard.Completed += GoToLoginPage;

                Storyboard.SetTarget(showAnimation, s);
                Storyboard.SetTarget(hideAnimation, s);
                Storyboard.SetTargetProperty(showAnimation, new PropertyPath("(Opacity)"));
                Storyboard.SetTargetProperty(hideAnimation, new PropertyPath("(Opacity)"));
                storyboard.Children.Add(showAnimation);
                storyboard.Children.Add(hideAnimation);
                // Add throws on a duplicate key, so the page's resources are cleared before the
                // storyboard is stored under PagesFadeEffect.
                s.Resources.Clear();
                s.Resources.Add("PagesFadeEffect", storyboard);
                storyboard.Begin();
            }
        }
        public static void CanvasTransition(ICanvas targetCanvas)
        {
            // This is a reference comparison: asking for the canvas instance already shown does
            // nothing.
            if (targetCanvas == App.MainWindow.CanvasFrame.Content) return;
            HandleCursor.SetBusyState();
            App.MainWindow.CanvasFrame.Content = targetCanvas;
        }

        public static void BannerTransition(IBanner targetBanner)
        {
            HandleCursor.SetBusyState();

            // The canvas is asked for before either frame changes, so banner and canvas are
            // swapped together.
            ICanvas targetCanvas = targetBanner.GetDefaultCanvasPage();

            App.MainWindow.BannerFrame.Content = targetBanner;
            App.MainWindow.CanvasFrame.Content = targetCanvas;
        }
        public static void LogOut(IAdwPersonService adwPersonService)
        {
            HandleCursor.SetBusyState();
            App.SessionHandler.LogOut();
            IHandleApplicationShutdown shutdown = App.Contanier.GetInstance<IHandleApplicationShutdown>();
            BannerTransition(new LoginBanner(App.SessionHandler, shutdown, App.KregSettings));
        }

        /// <summary>
        /// Rebuilds the session through App.CreateSession with the splash screen turned off.
        /// </summary>
        public static void Reset()
        {
            App.CreateSession(showSplash: false);
        }
    }
}
