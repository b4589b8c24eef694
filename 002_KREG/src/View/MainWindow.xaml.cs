/*
 * Hosts the application's frames and passes scale readings into a shared Subjects object. On
 * Loaded it hands itself to App.Init, creates Subjects and subscribes to the scale service taken
 * from the container. Window_Closing removes that subscription and resets the measurement-board
 * and scale device managers when they are present. Each frame discards its back entry after every
 * navigation.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using KREG.Common.Subjects;
using Scales.Dto;
using KREG.Services.Interfaces;
using System;

namespace KREG.View
{
    public partial class MainWindow
    {
        public IScaleService ScaleService;
        public Subjects Subjects;
        public MainWindow()
        {
            InitializeComponent();
            // Removing the back entry on every navigation keeps both frames from building up
            // history.
            BannerFrame.Navigated += BannerFrame_ClearHistory;
            CanvasFrame.Navigated += CanvasFrame_ClearHistory;
            Loaded += InitApp;
        }

        public void ShadeOn(object sender, EventArgs e)
        {
            Shade.Visibility = Visibility.Visible;
        }

        public void ShadeOff(object sender, EventArgs e)
        {
            Shade.Visibility = Visibility.Hidden;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Lets the window be dragged by a left click on any area that does not handle the
            // event first.
            DragMove();
        }
        private void ScaleDataRecived(object sender, ScaleEventArgs e)
        {
            // Replaces the shared reading with each new sample raised by the scale service.
            Subjects.ScaleData = e.ScaleData;
        }

        private void InitApp(object sender, RoutedEventArgs routedEventArgs)
        {
            // This runs on Loaded rather than in the constructor, so the frames built by
            // InitializeComponent exist when App.Init receives the window.
            App.Init(this);
            Subjects = new Subjects();
            ScaleService = App.Contanier.GetInstance<IScaleService>();
            ScaleService.ScaleDataRecivedRouted += ScaleDataRecived;
        }
        
        private void BannerFrame_ClearHistory(object sender, NavigationEventArgs e)
        {
            BannerFrame.NavigationService.RemoveBackEntry();
        }

        private void CanvasFrame_ClearHistory(object sender, NavigationEventArgs e)
        {
            CanvasFrame.NavigationService.RemoveBackEntry();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The subscription is removed before the device managers are reset.
            ScaleService.ScaleDataRecivedRouted -= ScaleDataRecived;
            if (App.IsMeasurementboardConnected())
            {
                App.MeasurementBoardsService.ResetDeviceManager();
            }
            if (IsScalesConnected())
            {
                ScaleService.ResetDeviceManager();
            }
        }

        private bool IsScalesConnected()
        {
            // A resolved service counts as connected; no device is queried.
            return ScaleService != null;
        }
    }
}
