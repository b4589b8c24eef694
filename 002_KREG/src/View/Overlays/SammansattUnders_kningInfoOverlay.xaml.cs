/*
 * Displays one KregSammansattUndersokning in a borderless modal window over the shaded main
 * window. The constructor binds MainGrid to the overlay itself, stores the given item and fills
 * LankadeFisken with the KregFiske of each entry in its KregFiskeSamannasattUndersokning
 * collection. The only action is closing, and no result is returned.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using KREG.Models;
using KREG.ViewModels.Common;

namespace KREG.View.Overlays
{
    /// <summary>
    /// Interaction logic for SammansattUndersökningInfoOverlay.xaml
    /// </summary>
    public partial class SammansattUndersökningInfoOverlay : INotifyPropertyChanged
    {
        private KregSammansattUndersokning _sammansattUndersokning;
        private ObservableCollection<KregFiske> _lankadeFisken;

        public event PropertyChangedEventHandler PropertyChanged;

        public KregSammansattUndersokning SammansattUndersokning
        {
            get => _sammansattUndersokning;
            set
            {
                if (Equals(_sammansattUndersokning, value))
                    return;
                _sammansattUndersokning = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<KregFiske> LankadeFisken
        {
            get => _lankadeFisken;
            set
            {
                if (Equals(_lankadeFisken, value))
                    return;
                _lankadeFisken = value;
                OnPropertyChanged();
            }
        }

        public SammansattUndersökningInfoOverlay(KregSammansattUndersokning undersokning)
        {
            Owner = App.MainWindow;
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            InitializeComponent();
            WindowStyle = WindowStyle.None;
            // DataContext is set before the properties are filled; their PropertyChanged events,
            // and the collection's own notification on each Add, let the bindings pick up the
            // values.
            MainGrid.DataContext = this;
            SammansattUndersokning = undersokning;
            LankadeFisken = new ObservableCollection<KregFiske>();
            // Fish are added in the order of the link entries, and duplicates are not removed, so
            // a fish linked twice is listed twice.
            foreach (var sammansattUndersokningKregFiskeSamannasattUndersokning in SammansattUndersokning.KregFiskeSamannasattUndersokning)
            {
                LankadeFisken.Add(sammansattUndersokningKregFiskeSamannasattUndersokning.KregFiske);
            }
        }

        private void BtnClose_OnClick(object sender, RoutedEventArgs e)
        {
            // Closing raises Closed, which removes the main window's shade through ShadeOff.
            Close();
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
