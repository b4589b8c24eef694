/*
 * Page for the composite-survey report that binds its main grid to the report view model and
 * switches among three panels: quality form, linked fish and comments. Each tab click shows one
 * grid-and-border pair, hides the other two, and sets the matching State flag. The tab buttons
 * bind to those flags because their DataContext is this page. Choosing a fish loads the quality
 * form into the embedded control, and changes made there, to the person in charge or the checked
 * items, go to the view model. Deleting and exporting to Kul both go ahead only after the view
 * model confirms a survey is selected.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using KREG.Common;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.View.Interface;
using KREG.View.UserControls;
using KREG.ViewModels.Common;
using KREG.ViewModels.ReportSammansattUndersokning.Interfaces;
using KREG.XAML.Converters;
using PropertyChanged;

namespace KREG.View.ReportSammansattUndersokning
{
    /// <summary>
    /// Interaction logic for ReportSammansattCanvas.xaml
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class ReportSammansattCanvas : Page, ICanvas
    {
        /// <summary>
        /// True while the quality-form panel is shown. The click handlers keep this flag and the
        /// two below it so that exactly one is true.
        /// </summary>
        public bool StateKvalitetsblankett
        {
            get { return _stateKvalitetsblankett; }
            set
            {
                if (_stateKvalitetsblankett == value)
                {
                    return;
                }
                _stateKvalitetsblankett = value;
            }
        }

        public bool StateLankadeFisken
        {
            get { return _stateLankadeFisken; }
            set
            {
                if (_stateLankadeFisken == value)
                {
                    return;
                }
                _stateLankadeFisken = value;
            }
        }

        public bool StateKommentarer
        {
            get { return _stateKommentarer; }
            set
            {
                if (_stateKommentarer == value)
                {
                    return;
                }
                _stateKommentarer = value;
            }
        }

        private readonly IBanner Banner;
        private readonly IReportSammansattVm ReportSammansattVm;
        private bool _stateKvalitetsblankett;
        private bool _stateLankadeFisken;
        private bool _stateKommentarer;

        public ReportSammansattCanvas(IBanner banner, IReportSammansattVm reportSammansattVm)
        {
            InitializeComponent();
            Banner = banner;
            ReportSammansattVm = reportSammansattVm;
            MainGrid.DataContext = ReportSammansattVm;
            // The tab buttons bind to this page for their State flags, while MainGrid binds to the
            // view model.
            BtnKvalitetsblankett.DataContext = this;
            BtnLankadeFisken.DataContext = this;
            BtnKommentarer.DataContext = this;
            // The XAML shows the Kvalitetsblankett panel first.
            StateKvalitetsblankett = true;
        }

        /// <summary>
        /// Nothing on this page blocks leaving it.
        /// </summary>
        public bool CloseRoutine()
        {
            return true;
        }

        private void BtnKvalitetsblankett_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;
            HandleCursor.SetBusyState();
            // Hidden rather than Collapsed, so panels that are not shown still keep their layout
            // space.
            KvalitetsbalnkettGrid.Visibility = Visibility.Visible;
            KvalitetBorder.Visibility = Visibility.Visible;

            LankadeFiskenBorder.Visibility = Visibility.Hidden;
            LankadeFiskenGrid.Visibility = Visibility.Hidden;

            KommentarerGrid.Visibility = Visibility.Hidden;
            KommentarBorder.Visibility = Visibility.Hidden;
            StateKvalitetsblankett = true;
            StateLankadeFisken = false;
            StateKommentarer = false;
        }

        private void BtnLankadeFisken_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;
            HandleCursor.SetBusyState();
            KvalitetsbalnkettGrid.Visibility = Visibility.Hidden;
            KvalitetBorder.Visibility = Visibility.Hidden;

            LankadeFiskenBorder.Visibility = Visibility.Visible;
            LankadeFiskenGrid.Visibility = Visibility.Visible;

            KommentarerGrid.Visibility = Visibility.Hidden;
            KommentarBorder.Visibility = Visibility.Hidden;
            StateKvalitetsblankett = false;
            StateKommentarer = false;
            StateLankadeFisken = true;
        }

        private void BtnKommentarer_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;
            HandleCursor.SetBusyState();
            KvalitetsbalnkettGrid.Visibility = Visibility.Hidden;
            KvalitetBorder.Visibility = Visibility.Hidden;

            LankadeFiskenBorder.Visibility = Visibility.Hidden;
            LankadeFiskenGrid.Visibility = Visibility.Hidden;

            KommentarerGrid.Visibility = Visibility.Visible;
            KommentarBorder.Visibility = Visibility.Visible;
            StateKvalitetsblankett = false;
            StateLankadeFisken = false;
            StateKommentarer = true;
        }

        /// <summary>
        /// Marks the wheel event handled and raises a copy on the sender's parent, so the scroll
        /// reaches the enclosing element instead of stopping at the sender.
        /// </summary>
        private void Mouse_previewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // An event already handled elsewhere is left alone, and no copy is raised.
            if (e.Handled)
                return;
            e.Handled = true;
            var e2 = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = MouseWheelEvent,
                Source = sender
            };
            // With no UIElement parent, the copy is never raised and the scroll is simply
            // consumed.
            var parent = ((Control)sender).Parent as UIElement;
            if (parent != null)
                parent.RaiseEvent(e2);
        }

        private void FiskenListView_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A click that leaves no item selected is ignored.
            if ((sender as ListView)?.SelectedItem == null)
                return;
            HandleCursor.SetBusyState();
            // The view model fills the quality-form control, and then its grid is enabled for
            // input.
            ReportSammansattVm.LoadKvalitetsBlankett(KavlitetsBlankettControl);
            KvalitetsbalnkettGrid.IsEnabled = true;
        }

        private void BtnRadera_OnClick(object sender, RoutedEventArgs e)
        {
            if (!ReportSammansattVm.CheckIfSammansattUndersokningIsSelected()) return;
            HandleCursor.SetBusyState();
            // The form is cleared only when the view model reports that the delete happened.
            bool deleted = ReportSammansattVm.DeleteSelected();
            if (deleted)
                KavlitetsBlankettControl.Clear();
        }

        private void BtnLaddaTillKul_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;
            if (!ReportSammansattVm.CheckIfSammansattUndersokningIsSelected()) return;
            // The compatibility check is told whether the session role equals the Kul display
            // name.
            if (!CheckVersion.CheckIfVersionCompatibleWithKul(App.SessionHandler.Role == SessionRole.Kul.GetDisplayName())) return;
            HandleCursor.SetBusyState();
            ReportSammansattVm.ValidateAndExportSammansattUndersokningToKul();
        }

        private void KavlitetsBlankettControl_OnUtforareChanged(object sender, RoutedEventArgs e)
        {
            // The event's sender is the chosen AdwPerson itself, not the control that raised it.
            if (!(sender is AdwPerson)) return;
            HandleCursor.SetBusyState();
            var person = (AdwPerson)sender;
            ReportSammansattVm.ChangeFaltansvarig(person);
        }

        private void KavlitetsBlankettControl_OnKvalitetItemSelectedChanged(object sender, RoutedEventArgs e)
        {
            if (!(sender is CheckBox)) return;
            HandleCursor.SetBusyState();
            var checkbox = (CheckBox)sender;
            // Each checkbox's Tag holds the int that identifies its quality item, and an unset
            // IsChecked counts as false.
            ReportSammansattVm.CreateOrUpdateKvalitetBlankett((int)checkbox.Tag, checkbox.IsChecked.GetValueOrDefault());
        }
        
    }
}
