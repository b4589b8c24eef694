/*
 * Shows a WPF overlay window, centered over and owned by the main window, with a list of available
 * species and a list of registered entries, both bound through an IRegisterBiologiskVm. The
 * increment, decrement and manual-count buttons do not change the lists themselves: they pass an
 * int id to the view model. The constructor binds the grid, refreshes the view model's selected
 * list, and sets the titles by survey type. It also installs a name filter on the default
 * collection view of the view model's species list, and the search box refreshes that filter on
 * every text change.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using KREG.Common.Enums;
using KREG.Models;
using KREG.View.Interface;
using KREG.View.Overlays;
using KREG.ViewModels.Common;
using KREG.ViewModels.Register.Interfaces;

namespace KREG.View.Register
{
    public partial class BifångstOverlay : IOverlayGenericResult<KregBifangst>, ICanvas
    {
        /// <summary>
        /// Shown in TxtArtForManuell whenever no registered entry is selected.
        /// </summary>
        private const string DefaultName = "-";
        private const string BifangstTitle = "Bifångst";
        private const string Fagelinventeringtitle = "Fågelinventering";
        private const string RegistreradBifangstTitle = "Registrerad bifångst";
        private const string InventeradeArterTitle = "Inventerade arter";

        private readonly IRegisterBiologiskVm RegisterBiologiskVm;

        private AdwArtbestamning selectBifangst;
        /// <summary>
        /// The setter stores the value, then selects the registered entry whose species has the
        /// same ArtbestId; a null value searches for id -1. The loop doesn't stop at a match, so
        /// when several entries match, the last one ends up selected.
        /// </summary>
        public AdwArtbestamning SelectBifangst
        {
            get => selectBifangst;
            set
            {
                selectBifangst = value;

                var id = -1;
                if (selectBifangst != null)
                {
                    id = selectBifangst.ArtbestId;
                }

                // With an empty list the field is still updated but nothing is selected.
                if (RegisteredBifångst.Items.Count <= 0)
                {
                    return;
                }

                foreach (var x in RegisteredBifångst.Items)
                {
                    var y = x as KregBifangst;
                    if (y != null && y.AdwArtbestamning.ArtbestId == id)
                    {
                        RegisteredBifångst.SelectedItem = x;
                    }
                }
            }
        }

        public BifångstOverlay(IRegisterBiologiskVm registerBiologiskVm, Undersokningstyp undersokningstyp)
        {
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            WindowStyle = WindowStyle.None;
            // The main window is shaded while this overlay is open and unshaded when it closes.
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;
            Owner = App.MainWindow;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Named controls such as OverlayGrid, TxtHeader and BtnManuellt exist only after
            // InitializeComponent, so the setup below must follow it.
            InitializeComponent();

            RegisterBiologiskVm = registerBiologiskVm;
            OverlayGrid.DataContext = RegisterBiologiskVm;
            RegisterBiologiskVm.RefreshSelectedBifangstList();

            // Justera titel och listrubrik.
            TxtHeader.Text = (undersokningstyp == Undersokningstyp.Bifangst) ? BifangstTitle : Fagelinventeringtitle;
            TxtRegistreradBifangst.Text = (undersokningstyp == Undersokningstyp.Bifangst) ? RegistreradBifangstTitle : InventeradeArterTitle;

            // Stays disabled until a registered entry is selected; the selection handler
            // re-enables it.
            BtnManuellt.IsEnabled = false;
            InitSearchFilter();
        }

        public KregBifangst GetResult()
        {
            // Always null; changes are made through the view model calls in the click handlers.
            return null;
        }

        public OverlayLastAction GetLastAction()
        {
            // Reports Done however the window was closed.
            return OverlayLastAction.Done;
        }

        public bool CloseRoutine()
        {
            return true;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            HandleCursor.SetBusyState();
            base.OnMouseLeftButtonDown(e);
            // Lets the window be dragged by pressing the left button anywhere on it; DragMove
            // needs that button to be down.
            DragMove();
        }

        /// <summary>
        /// Marks the wheel event handled and raises a copy on the sender's parent, so an inner
        /// control passes scrolling on to its container. If the parent is not a UIElement, the
        /// event is dropped.
        /// </summary>
        private void Mouse_previewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!e.Handled)
            {
                e.Handled = true;
                MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                eventArg.RoutedEvent = MouseWheelEvent;
                eventArg.Source = sender;
                var parent = ((Control)sender).Parent as UIElement;
                parent?.RaiseEvent(eventArg);
            }
        }

        private void Btn_IncArt_Click(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button btn))
            {
                return;
            }
            HandleCursor.SetBusyState();
            // Tag must hold a boxed int; any other value throws InvalidCastException on the
            // unboxing cast.
            int id = (int)btn.Tag;
            RegisterBiologiskVm.IncreaseBifangst(id);
        }

        private void Btn_DecArt_Click(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button btn))
            {
                return;
            }
            HandleCursor.SetBusyState();
            int id = (int)btn.Tag;
            RegisterBiologiskVm.DecreaseBifangst(id);
        }

        private void BtnManuellt_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button))
            {
                return;
            }
            HandleCursor.SetBusyState();
            // Without a selected registered entry there is nothing to set a count for.
            if (!(RegisteredBifångst != null && RegisteredBifångst.SelectedIndex >= 0))
            {
                return;
            }
            var bifangstId = ((KregBifangst)RegisteredBifångst.Items.GetItemAt(RegisteredBifångst.SelectedIndex)).Id;
            RegisterBiologiskVm.SetNumberOfBifangst(bifangstId);
        }

        private void RegisteredBifångst_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when the selection is cleared, which disables the button and
            // restores DefaultName.
            BtnManuellt.IsEnabled = RegisteredBifångst.SelectedIndex >= 0;
            TxtArtForManuell.Text = BtnManuellt.IsEnabled ? ((KregBifangst)RegisteredBifångst.Items.GetItemAt(RegisteredBifångst.SelectedIndex)).AdwArtbestamning.ArtbestNamn : DefaultName;
            (RegisteredBifångst.ItemContainerGenerator.ContainerFromIndex(RegisteredBifångst.SelectedIndex) as ListViewItem)?.Focus();
            // Clears the species list so only one list shows a selection at a time.
            AvaliableArtsListView.UnselectAll();
        }

        private void Btn_BackButton_Click(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            Close();
        }

        private void BtnSearch_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            TxtSearch.Visibility = TxtSearch.Visibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
            if (TxtSearch.Visibility == Visibility.Visible)
            {
                TxtSearch.Focus();
            }
            else
            {
                // Clearing the text fires TextChanged, which empties the filter and shows all
                // species again.
                TxtSearch.Text = string.Empty;
            }
        }

        private void TxtSearch_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                return;
            }

            e.Handled = true;
            // Enter picks the only remaining species when the filter leaves exactly one.
            if (AvaliableArtsListView.Items.Count == 1)
            {
                AvaliableArtsListView.SelectedItem = AvaliableArtsListView.Items.GetItemAt(0);
            }
        }

        private void InitSearchFilter()
        {
            TextSearchFilter(CollectionViewSource.GetDefaultView(RegisterBiologiskVm.ArtBifångstList), TxtSearch);
        }

        /// <summary>
        /// The local Filter reads the captured filterText, which the TextChanged delegate updates
        /// before refreshing the view. For example, the text "ka" keeps any name containing "Ka" or
        /// "kA" at any position, since the comparison ignores case.
        /// </summary>
        private static void TextSearchFilter(ICollectionView filteredView, TextBox textBox)
        {
            string filterText = string.Empty;

            bool Filter(object obj)
            {
                // Empty filter text keeps every item.
                if (string.IsNullOrEmpty(filterText))
                {
                    return true;
                }

                // Assumes every item is an AdwArtbestamning; a name that is null or empty never
                // matches a non-empty filter.
                var artbestamning = (AdwArtbestamning)obj;
                var searchText = artbestamning.ArtbestNamn;
                return !string.IsNullOrEmpty(artbestamning.ArtbestNamn) && searchText.IndexOf(filterText, 0, StringComparison.InvariantCultureIgnoreCase) > -1;
            }

            filteredView.Filter = Filter;

            textBox.TextChanged +=
             delegate
             {
                 filterText = textBox.Text;
                 filteredView.Refresh();
             };
        }
    }
}
