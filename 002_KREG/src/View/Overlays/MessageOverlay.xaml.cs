/*
 * Borderless modal message window, centred on the main window and shading it while open. It shows
 * a text with a title and background colour chosen from the severity. Message and TitleMessage
 * raise PropertyChanged so the bound grid updates, and the OK button only closes the window.
 */
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.ViewModels.Common;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace KREG.View.Overlays
{
    public partial class MessageOverlay : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Bound text of the message body, set once by the constructor.
        /// </summary>
        private string message;
        /// <summary>
        /// Set by SetBgColorForMessage from the severity's display name, not by the caller.
        /// </summary>
        private string titleMessage;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Message
        {
            get => message;
            set
            {
                if (string.Equals(message, value, System.StringComparison.Ordinal)) return;
                message = value;
                OnPropertyChanged(nameof(Message));
            }
        }

        public string TitleMessage
        {
            get => titleMessage;
            set
            {
                if (string.Equals(titleMessage, value, System.StringComparison.Ordinal)) return;
                titleMessage = value;
                OnPropertyChanged(nameof(TitleMessage));
            }
        }

        /// <summary>
        /// Error is the default severity. Any severity that the switch does not list makes this
        /// constructor throw.
        /// </summary>
        public MessageOverlay(string message, MessageSeverity messageSeverity = MessageSeverity.Error)
        {
            this.Owner = App.MainWindow;
            this.Loaded += new RoutedEventHandler(App.MainWindow.ShadeOn);
            this.Closed += new EventHandler(App.MainWindow.ShadeOff);

            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            InitializeComponent();
            // Set before Message and TitleMessage are assigned, so the grid's bindings read this
            // window's values.
            MainGrid.DataContext = this;
            this.Message = message;
            this.WindowStyle = WindowStyle.None;
            SetBgColorForMessage(messageSeverity);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            HandleCursor.SetBusyState();
            base.OnMouseLeftButtonDown(e);
            // DragMove lets the borderless window be moved while the left button is held.
            DragMove();
        }

        /// <summary>
        /// Each severity picks an application brush resource and a title, and Warning uses the
        /// Observation title. The as cast leaves the background null if the resource is not a
        /// SolidColorBrush.
        /// </summary>
        private void SetBgColorForMessage(MessageSeverity messageSeverity)
        {
            switch (messageSeverity)
            {
                case MessageSeverity.Error:
                    MessageBorder.Background = Application.Current.Resources["DangerBrush"] as SolidColorBrush;
                    TitleMessage = MessageTitles.Error.GetDisplayName();
                    break;
                case MessageSeverity.Information:
                    MessageBorder.Background = Application.Current.Resources["InfoBrush"] as SolidColorBrush;
                    TitleMessage = MessageTitles.Information.GetDisplayName();
                    break;
                case MessageSeverity.Warning:
                    MessageBorder.Background = Application.Current.Resources["VarningBrush"] as SolidColorBrush;
                    TitleMessage = MessageTitles.Observation.GetDisplayName();
                    break;
                default:
                    // Any other value throws here, which aborts construction of the window.
                    throw new ArgumentOutOfRangeException(nameof(messageSeverity), messageSeverity, null);
            }
        }

        private void Btn_OKClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // Close alone ends the dialog; no result or last action is recorded.
            Close();
        }
    }
}
