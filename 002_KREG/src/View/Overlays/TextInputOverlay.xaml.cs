/*
 * Shows a borderless modal dialog over the main window that displays a name and lets the user edit
 * one text value held in this instance's bound properties. Enter in the value box or the OK button
 * closes it, and the caller then reads the text through GetResult.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using KREG.Common.Enums;
using KREG.ViewModels.Common;
using KREG.Common.Subjects;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

namespace KREG.View.Overlays
{
    /// <summary>
    /// Interaction logic for TextInputOverlay.xaml
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public partial class TextInputOverlay : INotifyPropertyChanged, IOverlayGenericResult<string>
    {
        private string _OverlayName;
        private string _TextValue;

        public event PropertyChangedEventHandler PropertyChanged;

        public TextInputOverlay(string name, string value)
        {
            // Set before the grid's DataContext is assigned, so bindings see the initial values
            // when they attach.
            OverlayName = name;
            TextValue = value;

            // position window in center of main window
            Owner = App.MainWindow;
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            InitializeComponent();

            MainGrid.DataContext = this;

            WindowStyle = WindowStyle.None;

            // Focus goes to the entry box so typing starts there.
            ValueBox.Focus();
        }

        public string OverlayName
        {
            get => _OverlayName;

            set
            {
                if (string.Equals(_OverlayName, value, StringComparison.Ordinal))
                    return;

                _OverlayName = value;
                OnPropertyChanged();
            }
        }

        public string TextValue
        {
            get => _TextValue;

            set
            {
                if (string.Equals(_TextValue, value, StringComparison.Ordinal))
                    return;

                _TextValue = value;
                OnPropertyChanged();
            }
        }

        #region IOverlay
        /// <summary>
        /// Always returns Save, whichever way the window was closed.
        /// </summary>
        public OverlayLastAction GetLastAction()
        {
            return OverlayLastAction.Save;
        }

        /// <summary>
        /// Returns whatever TextValue holds at the time of the call.
        /// </summary>
        public string GetResult()
        {
            return TextValue;
        }
        #endregion

        // Window mouse events
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            HandleCursor.SetBusyState();

            base.OnMouseLeftButtonDown(e);
            DragMove();
        }

        // Buttons click events
        private void Btn_OKClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();

            Close();
        }

        private void ValueBox_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Enter closes the overlay like OK; other keys are left to the text box.
            if (e.Key == Key.Enter)
            {
                Close();
            }
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
