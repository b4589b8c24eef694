/*
 * Code-behind for the fishing-trip registration view. It binds the grid to an IRegisterFiskeVm and
 * forwards button clicks (import, new trip, edit date, delete) to that view model. The rows' own
 * buttons are re-enabled or disabled whenever items are added, and the toolbar buttons are set
 * once from the session mode, so both stay locked while the session is in IMPORT mode. Mouse-wheel
 * input from inner controls is handed up to the parent element so the outer area can still scroll.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.DataLayer;
using KREG.Models;
using KREG.Models.DTO;
using KREG.View.Interface;
using KREG.View.Overlays;
using KREG.ViewModels.Common;
using KREG.ViewModels.Register.Interfaces;

namespace KREG.View.Register
{
    /// <summary>
    ///     Interaction logic for RegisterFiskeCanvas.xaml
    /// </summary>
    public partial class RegisterFiskeCanvas : ICanvas
    {
        private const string NewLine = "\n";
        private const string IngetFiskeImporterades = "Inget fiske importerades!";
        private readonly RegisterBanner HomeBanner;
        private readonly KREG.ViewModels.Register.Interfaces.IRegisterFiskeVm RegisterFiskeVm;

        public RegisterFiskeCanvas(RegisterBanner banner, KREG.ViewModels.Register.Interfaces.IRegisterFiskeVm registerFiskeVm)
        {
            HomeBanner = banner;
            // InitializeComponent must run before MainGrid, the buttons and ResorListView are
            // touched, because they are created from XAML.
            InitializeComponent();
            RegisterFiskeVm = registerFiskeVm;
            MainGrid.DataContext = RegisterFiskeVm;
            ApplySessionMode();
            ((System.Collections.Specialized.INotifyCollectionChanged)ResorListView.Items).CollectionChanged += ResorListView_CollectionChanged;
        }

        public bool CloseRoutine()
        {
            // Always allows closing, with no checks.
            return true;
        }

        private void Btn_EditResa_Click(object sender, RoutedEventArgs e)
        {
            var editButton = sender as Button;
            if (editButton is null) return;

            HandleCursor.SetBusyState();

            // Each row's edit button has that row's trip as its DataContext, so its Id identifies
            // the trip to update.
            var resaId = (editButton.DataContext as KregResa).Id;

            RegisterFiskeVm.GetAndSetNewDateForResa(resaId);
        }

        private void ResorListView_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only additions matter, since only they create new row buttons that still need their
            // enabled state set.
            if (e.Action != System.Collections.Specialized.NotifyCollectionChangedAction.Add) return;
            HandleCursor.SetBusyState();
            // Forces layout so the containers for the added rows exist before the visual tree is
            // searched for their buttons.
            this.UpdateLayout();

            foreach (Button button in Common.FindVisualChildren<Button>(ResorListView))
            {
                // Applies to every Button inside the list, not only the new row's.
                button.IsEnabled = App.SessionHandler.Mode != SessionMode.IMPORT.GetDisplayName();
            }
        }

        private void Mouse_previewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // An event that is already handled is skipped, so the copy raised on the parent is not
            // forwarded a second time.
            if (e.Handled) return;

            e.Handled = true;
            var e2 = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = MouseWheelEvent,
                Source = sender
            };
            // Throws if sender is not a Control; the copy goes only to the direct logical parent.
            var parent = ((Control)sender).Parent as UIElement;
            parent?.RaiseEvent(e2);
        }

        private void BtnImportFiske_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();

            var result = RegisterFiskeVm.ImportAndSaveFiskeToDb();

            if (result.Succeeded) return;

            // The message joins the caption, the exception message, the inner message and the
            // stack trace, one per line; a missing exception leaves those lines empty.
            var caption = new MessageOverlay(IngetFiskeImporterades + NewLine
                                                                    + result.Ex?.Message + NewLine
                                                                    + result.Ex?.InnerException?.Message + NewLine
                                                                    + result.Ex?.StackTrace,
                MessageSeverity.Information)
            {
                ShowInTaskbar = false
            };
            // Modal, so the view waits until the message is closed.
            caption.ShowDialog();
        }

        private void BtnNyResa_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            HandleCursor.SetBusyState();

            RegisterFiskeVm.CreateNewResa();

            // The selection assumes the new trip is the last item in the list.
            SelectAndSetFocusOnNewResa();
        }

        private void Btn_DeleteResa_Click(object sender, RoutedEventArgs e)
        {
            var restDeleteButton = sender as Button;
            if (restDeleteButton is null) return;

            HandleCursor.SetBusyState();

            // The position in the list's Items is what the view model receives; it is -1 if the
            // row's item is not found.
            var resaIndex = ResorListView.Items.IndexOf(restDeleteButton.DataContext);

            RegisterFiskeVm.DeleteChoosenResa(resaIndex);
        }

        private void ApplySessionMode()
        {
            // Mode is a string, so it is compared to the display name of SessionMode.IMPORT; this
            // runs only from the constructor.
            if (App.SessionHandler.Mode == SessionMode.IMPORT.GetDisplayName())
            {
                BtnImportFiske.IsEnabled = false;
                BtnNyResa.IsEnabled = false;
            }
            else
            {
                BtnImportFiske.IsEnabled = true;
                BtnNyResa.IsEnabled = true;
            }
        }

        private void SelectAndSetFocusOnNewResa()
        {
            // On an empty list this sets -1, which clears the selection.
            ResorListView.SelectedIndex = ResorListView.Items.Count - 1;
        }
    }
}
