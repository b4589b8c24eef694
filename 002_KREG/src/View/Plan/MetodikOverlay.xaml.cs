/*
 * Shows a borderless dialog that is owned by and centred on the main window. The main window is
 * shaded while the dialog is open and unshaded when it closes. Dragging anywhere on the dialog
 * moves it, and both buttons simply close it.
 */
using System.Windows;
using System.Windows.Input;
using KREG.ViewModels.Common;
using System.Windows.Controls;

namespace KREG.View.Plan
{
    /// <summary>
    /// Interaction logic for MetodikOverlay.xaml
    /// </summary>
    public partial class MetodikOverlay
    {
        public MetodikOverlay()
        {
            WindowStyle = WindowStyle.None;
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;
            // The owner must be set so that CenterOwner has a window to centre on.
            Owner = App.MainWindow;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            InitializeComponent();
            MainGrid.DataContext = this;
        }

        #region drag_window

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            HandleCursor.SetBusyState();
            base.OnMouseLeftButtonDown(e);
            this.DragMove();
        }

        #endregion


        private void Btn_Metodik_Click(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();

            Close();
        }

        private void Btn_BackButton_Click(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();

            Close();
        }
    }
}
