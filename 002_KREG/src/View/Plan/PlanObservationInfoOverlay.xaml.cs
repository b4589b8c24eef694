/*
 * Shows a borderless, draggable dialog over the main window for one KregObservation, with its
 * latitude and longitude split into degree, whole-minute and minute-decimal strings. The
 * constructor attaches the dialog to App.MainWindow and hooks the main window's shade handlers to
 * its load and close. It then splits the coordinates and binds OverlayGrid to itself, so the six
 * strings and Observation are read through properties that raise PropertyChanged.
 */
using System;
using KREG.Models;
using KREG.ViewModels.Common;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using KREG.Common;

namespace KREG.View.Plan
{
    public partial class PlanObservationInfoOverlay : Window, INotifyPropertyChanged
    {
        /// <summary>
        ///     An instance of the KregObservation
        /// </summary>
        private KregObservation _observation;
        private string _latDeg;
        private string _latMin;
        private string _latMinDec;
        private string _longDeg;
        private string _longMin;
        private string _longMinDec;

        /// <summary>
        ///     Constructor
        /// </summary>
        public PlanObservationInfoOverlay(KregObservation observation)
        {
            // Owner has to be set for CenterOwner below to center the dialog on the main window.
            // The Loaded and Closed hooks turn the main window's shade on while this overlay is
            // shown and off when it closes, including through BtnBack.
            Owner = App.MainWindow;
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;

            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            WindowStyle = WindowStyle.None;

            Observation = observation;
            // Parsing runs before InitializeComponent and before any binding exists, so the
            // PropertyChanged events it raises reach no listener. The grid reads the values once
            // its DataContext is set.
            ParseCoordinates();

            InitializeComponent();
            OverlayGrid.DataContext = this;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Update when a new instance is selected
        /// </summary>
        public KregObservation Observation
        {
            get => _observation;
            set
            {
                // Assigning another observation after construction raises PropertyChanged but does
                // not call ParseCoordinates again, so the six coordinate strings keep their
                // constructor values.
                if (Equals(_observation, value)) return;

                _observation = value;
                OnPropertyChanged();
            }
        }

        public string LatDeg
        {
            get => _latDeg;
            set
            {
                // Ordinal comparison skips the notification when the text is unchanged; the other
                // five coordinate setters follow the same pattern.
                if (string.Equals(_latDeg, value, StringComparison.Ordinal))
                    return;
                _latDeg = value;
                OnPropertyChanged();
            }
        }

        public string LatMin
        {
            get => _latMin;
            set
            {
                if (string.Equals(_latMin, value, StringComparison.Ordinal))
                    return;
                _latMin = value;
                OnPropertyChanged();
            }
        }

        public string LatMinDec
        {
            get => _latMinDec;
            set
            {
                if (string.Equals(_latMinDec, value, StringComparison.Ordinal))
                    return;
                _latMinDec = value;
                OnPropertyChanged();
            }
        }

        public string LongDeg
        {
            get => _longDeg;
            set
            {
                if (string.Equals(_longDeg, value, StringComparison.Ordinal))
                    return;
                _longDeg = value;
                OnPropertyChanged();
            }
        }

        public string LongMin
        {
            get => _longMin;
            set
            {
                if (string.Equals(_longMin, value, StringComparison.Ordinal))
                    return;
                _longMin = value;
                OnPropertyChanged();
            }
        }

        public string LongMinDec
        {
            get => _longMinDec;
            set
            {

                if (string.Equals(_longMinDec, value, StringComparison.Ordinal))
                    return;
                _longMinDec = value;
                OnPropertyChanged();
            }
        }

        private void BtnBack_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            Close();
        }

        /// <summary>
        /// With WindowStyle.None there is no title bar, so a left press on the window starts
        /// DragMove to let the user move it.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            HandleCursor.SetBusyState();
            base.OnMouseLeftButtonDown(e);
            DragMove();
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void ParseCoordinates()
        {
            // Each coordinate is read as "degrees minutes.decimals", so "57 42.123" gives Deg
            // "57", Min "42" and MinDec "123". A string with no space, or no dot after the space,
            // makes the index lookups throw IndexOutOfRangeException, and text after a further
            // space or dot is dropped.
            LatDeg = Observation.LatitudGradMinut.Split(' ')[0];
            LatMin = Observation.LatitudGradMinut.Split(' ')[1].Split('.')[0];
            LatMinDec = Observation.LatitudGradMinut.Split(' ')[1].Split('.')[1];
            LongDeg = Observation.LongitudGradMinut.Split(' ')[0];
            LongMin = Observation.LongitudGradMinut.Split(' ')[1].Split('.')[0];
            LongMinDec = Observation.LongitudGradMinut.Split(' ')[1].Split('.')[1];
        }
    }
}
