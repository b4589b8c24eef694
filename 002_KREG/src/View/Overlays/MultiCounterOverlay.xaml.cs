/*
 * A borderless window for editing a list of counters, each a tuple of label, count and key. The
 * increment and decrement buttons replace the matching tuple in an observable collection. Spara
 * copies the collection into the result and records Accept. Avbryt records Decline and leaves the
 * result null. Callers read GetLastAction and GetResult after the window closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PropertyChanged;

namespace KREG.View.Overlays
{
    using KREG.Common.Enums;
    using KREG.ViewModels.Common;

    /// <summary>
    /// Interaction logic for MultiCounterOverlay.xaml
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class MultiCounterOverlay : Window, IOverlayGenericResult<List<Tuple<string, int, int>>>
    {
        /// <summary>
        /// Stays null unless Spara is clicked.
        /// </summary>
        private List<Tuple<string, int, int>> Result;
        private OverlayLastAction lastAction;

        /// <summary>
        /// Item1 is the label, Item2 the count, and Item3 the key used to find a row. The
        /// collection is bound through OverlayGrid's DataContext.
        /// </summary>
        public ObservableCollection<Tuple<string, int, int>> Counters { get; set; }

        public string OverlayName { get; set; }

        public MultiCounterOverlay(IEnumerable<Tuple<string, int, int>> counters, string overlayName)
        {
            Owner = App.MainWindow;
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            WindowStyle = WindowStyle.None;
            Counters = new ObservableCollection<Tuple<string, int, int>>();
            // Edits go to this new collection, and the caller's sequence is only enumerated.
            foreach (var counter in counters)
            {
                Counters.Add(counter);
            }

            OverlayName = overlayName;
            Result = null;
            InitializeComponent();
            // Set after InitializeComponent, because OverlayGrid exists only from then on.
            OverlayGrid.DataContext = this;
        }

        public OverlayLastAction GetLastAction()
        {
            return lastAction;
        }

        public List<Tuple<string, int, int>> GetResult()
        {
            return Result;

        }

        /// <summary>
        /// The window has no title bar, so a left-button press anywhere on it starts dragging the
        /// window.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            DragMove();
        }

        /// <summary>
        /// Marks the wheel event handled and raises a copy on the sender's parent, so an enclosing
        /// scroll area scrolls instead of the inner control. An event that is already handled is
        /// ignored.
        /// </summary>
        private void Mouse_previewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Handled) return;
            e.Handled = true;
            var cs = (Control)sender;

            var eventArg =
                new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta) { RoutedEvent = MouseWheelEvent, Source = sender };
            (cs.Parent as UIElement)?.RaiseEvent(eventArg);
        }

        private void BtnDecrement_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // The button's Tag holds that row's current tuple.
            var counter = (sender as Button).Tag as Tuple<string, int, int>;
            // Counts never go below zero: at 0 a click does nothing.
            if (counter.Item2 <= 0) return;
            // Tuples are immutable, so the row is replaced at the same index. The remove and
            // insert notify the bound view. Example: ("Lax", 3, 7) becomes ("Lax", 2, 7).
            var i = Counters.IndexOf(Counters.FirstOrDefault(c => c.Item3 == counter.Item3));
            Counters.RemoveAt(i);
            Counters.Insert(i, new Tuple<string, int, int>(counter.Item1, counter.Item2 - 1, counter.Item3));

        }


        private void BtnIncrement_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            var counter = (sender as Button).Tag as Tuple<string, int, int>;
            // Incrementing has no upper bound.
            var i = Counters.IndexOf(Counters.FirstOrDefault(c => c.Item3 == counter.Item3));
            Counters.RemoveAt(i);
            Counters.Insert(i, new Tuple<string, int, int>(counter.Item1, counter.Item2 + 1, counter.Item3));
        }

        private void BtnAvbryt_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            lastAction = OverlayLastAction.Decline;
            Close();
        }

        private void BtnSpara_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // A snapshot list is taken, so GetResult keeps the values from the moment of saving.
            Result = Counters.ToList();
            lastAction = OverlayLastAction.Accept;
            Close();
        }
    }
}
