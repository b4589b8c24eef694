/*
 * Keeps a list of labelled check-box entries and tracks which entry values are currently selected,
 * reporting changes to callbacks supplied by the owner. Each Source tuple holds the entry's name,
 * its value and whether it starts out checked; Selection holds the values of the checked entries.
 * LoadSource replaces the entries and rebuilds Selection, and the check-box handlers keep
 * Selection in step as the user toggles boxes. Mouse-wheel input is forwarded to the parent
 * element instead of being consumed here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using KREG.PropertyChangedExt;

namespace KREG.View.UserControls
{
    [WeaverImplementationDoNotEdit]
    public partial class MultiSelectionControl : UserControl
    {
        private string label;
        private ObservableCollection<Tuple<string, object, bool>> source;
        private List<object> selection;
        private Action<List<object>> updateAllElementsAfterSelection;
        private Action<object, bool> updateSpecificElementAfterSelection;

        public string Label
        {
            get => label;
            set => Set(ref label, value);
        }

        public ObservableCollection<Tuple<string, object, bool>> Source
        {
            get => source;
            set => Set(ref source, value);
        }

        public List<object> Selection
        {
            get => selection;
            set => Set(ref selection, value);
        }

        public Action<List<object>> UpdateAllElementsAfterSelection
        {
            get => updateAllElementsAfterSelection;
            set => Set(ref updateAllElementsAfterSelection, value);
        }

        public Action<object, bool> UpdateSpecificElementAfterSelection
        {
            get => updateSpecificElementAfterSelection;
            set => Set(ref updateSpecificElementAfterSelection, value);
        }

        public MultiSelectionControl()
        {
            InitializeComponent();
            Source = new ObservableCollection<Tuple<string, object, bool>>();
            Selection = new List<object>();
            DataContext = this;
        }

        /// <summary>
        /// Selection is rebuilt from the third tuple item, and the whole-list callback runs once at
        /// the end rather than for each entry.
        /// </summary>
        public void LoadSource(List<Tuple<string, object, bool>> sourceList)
        {
            Source.Clear();
            Selection.Clear();
            foreach (var item in sourceList)
            {
                Source.Add(item);
                if (item.Item3) 
                    Selection.Add(item.Item2);
            }
            UpdateAllElementsAfterSelection?.Invoke(Selection);
        }

        /// <summary>
        /// Rebuilds Source so only the entry whose name equals entryToSave stays checked; passing
        /// null unchecks all of them. Selection itself is left as it is.
        /// </summary>
        public void ClearSelection(string entryToSave)
        {
            var oldList = Source.ToList();
            Source.Clear();
            foreach (var item in oldList)
            {
                var result = entryToSave != null && entryToSave == item.Item1;
                Source.Add(new Tuple<string, object, bool>(item.Item1, item.Item2, result));
            }
        }

        /// <summary>
        /// Tuples cannot be changed in place, so the entry is replaced by an unchecked copy, which
        /// moves it to the end of the collection. Only the first entry with that name is affected,
        /// and an unknown name does nothing.
        /// </summary>
        public void ClearEntryFromSelection(string entryName)
        {
            var oldEntry = Source.FirstOrDefault(s => s.Item1 == entryName);

            if (oldEntry == null)
                return;

            var replaceEntry = new Tuple<string, object, bool>(oldEntry.Item1, oldEntry.Item2, false);
            Source.Remove(oldEntry);
            Source.Add(replaceEntry);
        }

        /// <summary>
        /// Marks the wheel event handled and raises a fresh MouseWheel event on the parent, so the
        /// wheel movement reaches the enclosing element.
        /// </summary>
        private void Mouse_previewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Handled) return;

            e.Handled = true;
            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta) { RoutedEvent = MouseWheelEvent, Source = sender };
            (((Control)sender).Parent as UIElement)?.RaiseEvent(eventArg);
        }

        private void ChekboxParameter_OnChecked(object sender, RoutedEventArgs e)
        {
            if (!(sender is ToggleButton tb))
                return;

            // The check box's Tag carries the entry value, the same object stored in Selection.
            var entry = tb.Tag;
            Selection.Add(entry);
            // The whole-list callback runs before the per-entry callback, each time a box is
            // checked.
            UpdateAllElementsAfterSelection?.Invoke(Selection);
            UpdateSpecificElementAfterSelection?.Invoke(entry, true);
        }

        private void ChekboxParameter_OnUnchecked(object sender, RoutedEventArgs e)
        {
            if (!(sender is ToggleButton tb))
                return;

            var entry = tb.Tag;
            // Removes only the first occurrence of the value, so a value added twice stays
            // selected once.
            Selection.Remove(entry);
            UpdateAllElementsAfterSelection?.Invoke(Selection);
            UpdateSpecificElementAfterSelection?.Invoke(entry, false);
        }
    }
}
