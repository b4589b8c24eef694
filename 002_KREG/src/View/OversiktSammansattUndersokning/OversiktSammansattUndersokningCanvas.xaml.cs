/*
 * Hosts a page that lists composite examinations through a view model bound to MainGrid. Each row
 * button carries its KregSammansattUndersokning in Tag, and the handlers pass that item to the
 * view model or open it in a modal overlay. The import button runs a synchronous import and shows
 * the error details only when the import fails. Wheel events are passed up to the parent element
 * so that an outer container can scroll.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using KREG.Models;
using KREG.View.Interface;
using KREG.View.Overlays;
using KREG.ViewModels.Common;
using KREG.ViewModels.OversiktSammansattUndersokning.Interfaces;
using PropertyChanged;


namespace KREG.View.OversiktSammansattUndersokning
{
    [AddINotifyPropertyChangedInterface]
    public partial class OversiktSammansattUndersokningCanvas : Page, ICanvas
    {
        private const string NewLine = "\n";
        private const string IngenSammansattUndersokningImporterades = "Ingen sammansatt undersökning importerades!";
        private readonly IOversiktSammansattUndersokningVm OversiktSammansattUndersokningVm;

        public IBanner HomeBanner { get; set; }

        public OversiktSammansattUndersokningCanvas(IBanner homeBanner, IOversiktSammansattUndersokningVm oversiktSammansattUndersokningVm)
        {
            OversiktSammansattUndersokningVm = oversiktSammansattUndersokningVm;
            HomeBanner = homeBanner;
            InitializeComponent();
            // DataContext is set after InitializeComponent because MainGrid exists only once the
            // XAML has been loaded.
            MainGrid.DataContext = oversiktSammansattUndersokningVm;
        }

        public bool CloseRoutine()
        {
            // Reports true unconditionally, since no state is checked before closing.
            return true;
        }

        private void Mouse_previewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Handled)
                return;
            // Marking the event handled stops the inner control from consuming the wheel, and a
            // fresh MouseWheel event raised on the parent lets the enclosing element scroll
            // instead. The cast throws if sender is not a Control.
            e.Handled = true;
            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta) { RoutedEvent = UIElement.MouseWheelEvent, Source = sender };
            (((Control)sender).Parent as UIElement)?.RaiseEvent(eventArg);
        }

        private void BtnSammansatt_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is not Button button)
                return;

            // The Tag cast throws if the button holds anything other than a
            // KregSammansattUndersokning, and ShowDialog blocks until the overlay closes.
            SammansattUndersökningInfoOverlay infoOverlay = new SammansattUndersökningInfoOverlay((KregSammansattUndersokning)button.Tag) { ShowInTaskbar = false };
            infoOverlay.ShowDialog();
        }
        private void BtnImport_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is not Button)
                return;

            HandleCursor.SetBusyState();
            var result = OversiktSammansattUndersokningVm.ImportAndSaveSammansattUndersokningToDb();

            // A successful import returns silently, with no confirmation shown.
            if (result.Succeeded)
                return;

            // The message is built from the heading, exception message, inner exception message
            // and stack trace, one per line. A null Ex leaves those segments empty.
            MessageOverlay messageOverlay = new MessageOverlay($"{IngenSammansattUndersokningImporterades}{NewLine}{result.Ex?.Message}{NewLine}{result.Ex?.InnerException?.Message}{NewLine}{result.Ex?.StackTrace}") { ShowInTaskbar = false };
            messageOverlay.ShowDialog();
        }

        private void BtnUp_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is not Button button)
                return;

            // The same Tag cast rule applies here and in BtnDown_OnClick.
            OversiktSammansattUndersokningVm.IncrementPriority((KregSammansattUndersokning)button.Tag);
        }

        private void BtnDown_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is not Button button)
                return;

            OversiktSammansattUndersokningVm.DecrementPriority((KregSammansattUndersokning)button.Tag);
        }
    }
}
