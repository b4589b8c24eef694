/*
 * Forwards each button click to its matching public event with the button's own sender and
 * arguments; the two setters only write button state and cannot be read back.
 */
using System.Windows;
using System.Windows.Controls;

namespace KREG.View.UserControls
{
    /// <summary>
    /// Buttons that start a new individual: by sex (Hona, Hane, Obestämd) when the method is
    /// sex-distributed, otherwise one Ny individ button. Each raises its own click event.
    /// </summary>
    public partial class NewIndividControl : UserControl
    {
        public event RoutedEventHandler HonaClick;
        public event RoutedEventHandler HaneClick;
        public event RoutedEventHandler ObestamdClick;
        public event RoutedEventHandler NyIndividClick;

        public NewIndividControl()
        {
            InitializeComponent();
            // Starts in the single-button layout (Ny individ shown, sex buttons collapsed) until a
            // caller sets true.
            IsKonsfordelad = false;
        }

        public bool IsKonsfordelad
        {
            set
            {
                // The three sex buttons always take the opposite visibility of Ny individ, so
                // exactly one layout shows.
                var konVisibility = value ? Visibility.Visible : Visibility.Collapsed;
                BtnHona.Visibility = konVisibility;
                BtnHane.Visibility = konVisibility;
                BtnObestamd.Visibility = konVisibility;
                BtnNyIndivid.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public bool IsEnabledAllButtons
        {
            set
            {
                // Hidden buttons change too, so switching layout later keeps the same enabled
                // state.
                BtnHona.IsEnabled = value;
                BtnHane.IsEnabled = value;
                BtnObestamd.IsEnabled = value;
                BtnNyIndivid.IsEnabled = value;
            }
        }

        /// <summary>
        /// With no subscriber the click does nothing.
        /// </summary>
        private void BtnHona_OnClick(object sender, RoutedEventArgs e) => HonaClick?.Invoke(sender, e);

        private void BtnHane_OnClick(object sender, RoutedEventArgs e) => HaneClick?.Invoke(sender, e);

        private void BtnObestamd_OnClick(object sender, RoutedEventArgs e) => ObestamdClick?.Invoke(sender, e);

        private void BtnNyIndivid_OnClick(object sender, RoutedEventArgs e) => NyIndividClick?.Invoke(sender, e);
    }
}
