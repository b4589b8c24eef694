/*
 * Shows a modal, borderless yes/no prompt centred on the main window, shades that window while the
 * prompt is open and returns the choice through DialogResult; warning mode recolours the top
 * banner and reveals a warning text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using KREG.Common.Extensions;
using KREG.ViewModels.Common;
using KREG.XAML.Enums;
using PropertyChanged;

namespace KREG.View.Overlays
{
   [AddINotifyPropertyChangedInterface]
   public partial class YesNoOverlay
   {
      public string Message { get; set; }

      public YesNoOverlay(string message, bool displayVarning = false)
      {
         WindowStartupLocation = WindowStartupLocation.CenterOwner;
         WindowStyle = WindowStyle.None;

         // Shading is tied to this window's load and close, so it lasts exactly as long as the
         // prompt is shown.
         Loaded += App.MainWindow.ShadeOn;
         Closed += App.MainWindow.ShadeOff;

         Owner = App.MainWindow;
         WindowStartupLocation = WindowStartupLocation.CenterOwner;
         Message = message;
         InitializeComponent();
         // MainGrid exists only after InitializeComponent, so the binding must come after it.
         MainGrid.DataContext = this;
         DisplayVarning(displayVarning);
      }

      private void BtnNo_OnClick(object sender, RoutedEventArgs e)
      {
         HandleCursor.SetBusyState();

         DialogResult = false;
         Close();
      }

      private void BtnYes_OnClick(object sender, RoutedEventArgs e)
      {
         HandleCursor.SetBusyState();

         DialogResult = true;
         Close();
      }

      private void DisplayVarning(bool displayVarning)
      {
         if (!displayVarning) return;
         // A missing resource, or one that is not a SolidColorBrush, casts to null and clears the
         // banner background.
         TopBanner.Background = Application.Current.TryFindResource(StandardBrushes.VarningBrush.GetDisplayName()) as System.Windows.Media.SolidColorBrush;
         VarningTxt.Visibility = Visibility.Visible;
      }

      protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
      {
         HandleCursor.SetBusyState();

         base.OnMouseLeftButtonDown(e);
         // The window has no border, so any left-press on it drags the window.
         DragMove();
      }
   }
}
