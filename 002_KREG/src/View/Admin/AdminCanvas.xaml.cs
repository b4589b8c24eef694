/*
 * Admin page that binds its main grid to the admin view model and passes admin actions to it:
 * clearing species lists after a yes/no dialog, updating and restoring the database, and changing
 * the autosave interval. It also listens to the measurement boards service. Length events from the
 * Aqua board and from the BigFin board, in millimetre and half-centimetre variants, go as decimals
 * to matching setters on the view model. The subscriptions are made in the constructor and removed
 * when the page unloads, so both steps must use the same service object.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using KREG.Common.Settings;
using KREG.Models;
using KREG.Services.Interfaces;
using KREG.View.Interface;
using KREG.View.Overlays;
using KREG.ViewModels.Admin;
using KREG.ViewModels.Common;
using MeasurementBoards;


namespace KREG.View.Admin
{
    public partial class AdminCanvas : Page, ICanvas
    {
        private readonly IAdminVm AdminVm;
        private readonly IMeasurementBoardsService MessageBoardsService;

        public AdminCanvas(IBanner homeBanner, IAdminVm adminVm, IMeasurementBoardsService measurementBoardsDeviceManager)
        {
            AdminVm = adminVm;
            HomeBanner = homeBanner;
            InitializeComponent();
            MainGrid.DataContext = AdminVm;

            MessageBoardsService = measurementBoardsDeviceManager;
            MessageBoardsService.AquaMeasBoardLengthClickRouted += AquaMeasBoardLengthClick;

            MessageBoardsService.BigFinMeasBoardLengthMmClickRouted += BigFinMeasBoardLengthMmClick;

            MessageBoardsService.BigFinMeasBoardLengthHalfCmClickRouted += BigFinMeasBoardLengthHalfCmClick;

            // The backup path comes from a newly created settings object, not the injected one,
            // and the shown text ends in that default backup folder plus an Autosave subfolder.
            AutoSaveText.Text = "Autobackuppen säkerhetskopieras till " + new KregSettings().DefaultPathBackupImportedDatabase + "\\Autosave";
        }

        public IBanner HomeBanner { get; set; }

        public bool CloseRoutine()
        {
            throw new NotSupportedException();
        }

        private void ClearArtLists_OnClick(object sender, RoutedEventArgs e)
        {
            bool? isConfirmed = new YesNoOverlay("Artlistorna Frekventa arter och Mest frekventa arter kommer att rensas. Vill du fortsätta?", true)
            { ShowInTaskbar = false }.ShowDialog();

            // ShowDialog yields null or false when the dialog closes without a yes, and both
            // cancel the clearing.
            if (isConfirmed == null || isConfirmed == false) return;
            AdminVm.ClearAllArtLists();
        }

        private void BtnCheckBoardStatus_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // The status is read and shown before the device manager is reset and the devices are
            // searched again, so the displayed list reflects the boards known before this rescan.
            this.Dispatcher?.Invoke(() =>
            {
                var comPortlist = MessageBoardsService.GetMeasurementBoardsStatus();
                AdminVm.DisplayBoardStatus(comPortlist);
            });
            MessageBoardsService.ResetDeviceManager();
            MessageBoardsService.FindDevices();
        }

        private void BigFinMeasBoardLengthMmClick(object sender, BigFinMeasBoardEventArgs e)
        {
            HandleCursor.SetBusyState();
            // The length is read from the event args first, then the view model is updated through
            // the page's dispatcher, which runs the update on the UI thread and waits for it to
            // finish.
            var clickedClassLength = e.LengthAsDecimal;

            this.Dispatcher?.Invoke(() =>
            {
                AdminVm.SetBigFinMmValue(clickedClassLength);
            });
        }

        private void BigFinMeasBoardLengthHalfCmClick(object sender, BigFinMeasBoardEventArgs e)
        {
            HandleCursor.SetBusyState();
            var clickedClassLength = e.LengthAsDecimal;

            this.Dispatcher?.Invoke(() =>
            {
                AdminVm.SetBigFinHalfCmValue(clickedClassLength);
            });
        }

        private void AquaMeasBoardLengthClick(object sender, AquaMeasBoardEventArgs e)
        {
            HandleCursor.SetBusyState();
            var clickedClassLength = e.LengthAsDecimal;

            this.Dispatcher?.Invoke(() =>
            {
                AdminVm.SetAquaMbValue(clickedClassLength);
            });
        }

        private void AdminCanvas_OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Removing the handlers stops the service from calling into an unloaded page and from
            // keeping the page reachable through its event lists.
            MessageBoardsService.AquaMeasBoardLengthClickRouted -= AquaMeasBoardLengthClick;
            MessageBoardsService.BigFinMeasBoardLengthMmClickRouted -= BigFinMeasBoardLengthMmClick;
            MessageBoardsService.BigFinMeasBoardLengthHalfCmClickRouted -= BigFinMeasBoardLengthHalfCmClick;
        }

        private void Btn_UpdateDb(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            AdminVm.UpdateDb();
        }

        private void BtnRestore_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            AdminVm.RestoreDbBak();
        }

        private void Btn_Autosave_Interval(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            AdminVm.ChangeAutoupdateInterval();
        }
    }
}
