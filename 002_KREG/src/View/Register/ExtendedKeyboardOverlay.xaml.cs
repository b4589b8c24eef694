/*
 * Shows a borderless keyboard window laid over a band of the main window and passes the caller's
 * callbacks to the embedded keyboard control. When that control signals close, the caller's close
 * callback runs first and then this window closes.
 */
using System;
using System.Windows;
using KREG.Common;
using KREG.Models;
using KREG.View.UserControls;

namespace KREG.View.Register
{
    /// <summary>
    /// Interaction logic for ExtendedKeyboardOverlay.xaml
    /// </summary>
    public partial class ExtendedKeyboardOverlay : Window
    {
        public LkKeyboardControl LkKeyboardControl;

        public ExtendedKeyboardOverlay(AdwLangdstandard lgstrd, Action<int, int> lkSelectFunc, Action closeFunc, int minLength = 1)
        {
            Owner = App.MainWindow;
            WindowStartupLocation = WindowStartupLocation.Manual;
            WindowStyle = WindowStyle.None;
            InitializeComponent();
            // The named element only exists after InitializeComponent, so the public field is set
            // from it here.
            LkKeyboardControl = lkControl;
            // A maximized owner is sized from the primary screen instead. On a 1080-pixel-high
            // screen, Top = 1080 / 4.3 ≈ 251 and Height = 1080 × 0.57 ≈ 616.
            if (Owner.WindowState == WindowState.Maximized)
            {
                Left = 0;
                Top = (SystemParameters.PrimaryScreenHeight / 4.3);
                Width = SystemParameters.PrimaryScreenWidth;
                Height = (SystemParameters.PrimaryScreenHeight * 0.57);
            }
            else
            {
                Left = Owner.Left;
                Top = (Owner.Top + (Owner.Height / 4));
                Width = Owner.ActualWidth;
                Height = (Owner.ActualHeight * 0.57);
            }
            lkControl.InitLkKeyControl(lgstrd, lkSelectFunc, minLength, () =>
            {
                closeFunc();
                Close();
            });
        }
    }
}
