/*
 * Shows a borderless modal list of check boxes owned by the main window, which is shaded while the
 * overlay is open. The constructor copies the given items into Data, the bound collection, and the
 * user ticks items. Save records a snapshot of the items and Abort records null, and each also
 * records the last action. Callers read both through GetResult and GetLastAction after the window
 * closes. In one-choice mode, ticking a box clears every item whose Name differs from that box's
 * content.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using KREG.Common.Enums;
using KREG.ViewModels.Common;

namespace KREG.View.Overlays
{
    /// <summary>
    /// Interaction logic for CheckBoxOverlay.xaml
    /// </summary>
    public partial class CheckBoxOverlay : IOverlayGenericResult<IEnumerable<CheckBoxOverlayData>>, INotifyPropertyChanged
    {
        private ObservableCollection<CheckBoxOverlayData> _data;
        private string _overlayTitle;
        /// <summary>
        /// Set from the constructor's oneChoice flag; when false, ToggleButton_OnChecked returns at
        /// once and any number of items may be ticked.
        /// </summary>
        private readonly bool OneChoise;
        /// <summary>
        /// Null until Save runs; Abort sets it back to null, so closing without Save yields a null
        /// result.
        /// </summary>
        private List<CheckBoxOverlayData> result;
        /// <summary>
        /// Written only by the two buttons; if the window is closed some other way it keeps the
        /// enum's default value.
        /// </summary>
        private OverlayLastAction lastAction;

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<CheckBoxOverlayData> Data
        {
            get => _data;
            set
            {
                if (Equals(_data, value))
                    return;
                _data = value;
                OnPropertyChanged();
            }
        }

        public string OverlayTitle
        {
            get => _overlayTitle;
            set
            {
                if (string.Equals(_overlayTitle, value, StringComparison.Ordinal))
                    return;
                _overlayTitle = value;
                OnPropertyChanged();
            }
        }

        public CheckBoxOverlay(string overlayTitle, IEnumerable<CheckBoxOverlayData> overlayContent, bool oneChoice = false)
        {
            Owner = App.MainWindow;
            // ShadeOn and ShadeOff follow the window's lifetime, so the shade is removed on any
            // close, with or without a button.
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            OverlayTitle = overlayTitle;
            // Items are copied into a new collection before InitializeComponent, so Data is
            // already filled when OverlayGrid gets its DataContext; the caller's sequence is
            // enumerated once and not kept.
            Data = new ObservableCollection<CheckBoxOverlayData>();
            foreach (var checkBoxOverlayData in overlayContent)
            {
                Data.Add(checkBoxOverlayData);
            }
            InitializeComponent();
            OverlayGrid.DataContext = this;
            WindowStyle = WindowStyle.None;
            OneChoise = oneChoice;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            HandleCursor.SetBusyState();
            base.OnMouseLeftButtonDown(e);
            // DragMove lets the window be moved even though WindowStyle.None leaves it without a
            // title bar.
            DragMove();
        }

        private void Mouse_previewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            if (e.Handled)
                return;
            // The event is marked handled and a copy is raised on the sender's parent, so the
            // wheel scrolls the enclosing container; with no UIElement parent nothing is raised.
            e.Handled = true;
            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = MouseWheelEvent,
                Source = sender,
            };
            (((Control)sender).Parent as UIElement)?.RaiseEvent(eventArg);
        }

    public IEnumerable<CheckBoxOverlayData> GetResult()
    {
        // Returns a new list on each call, so callers can't alter the stored result, but the items
        // are the same objects as in Data and carry the user's ticks.
        return result?.ToList();
    }

    public OverlayLastAction GetLastAction()
    {
        return lastAction;
    }

    private void BtnAbort_OnClick(object sender, RoutedEventArgs e)
    {
        HandleCursor.SetBusyState();
        result = null;
        lastAction = OverlayLastAction.Abort;
        Close();
    }

    private void BtnSave_OnClick(object sender, RoutedEventArgs e)
    {
        HandleCursor.SetBusyState();
        result = Data.ToList();
        lastAction = OverlayLastAction.Save;
        Close();
    }

    private void ToggleButton_OnChecked(object sender, RoutedEventArgs e)
    {
        if (!OneChoise)
            return;
        var checkbox = sender as CheckBox;
        // Items are matched to the ticked box by comparing Name with the box's content text.
        // Example: ticking "B" among A, B, C clears A and C, and a second item also named "B"
        // stays ticked. If sender isn't a CheckBox, nothing matches and no item changes.
        var checkBoxOverlayDatas = Data.Where(d => checkbox != null && d.Name != checkbox.Content.ToString()).ToList();
        foreach (var checkBoxOverlayData in checkBoxOverlayDatas)
        {
            // Clearing IsSelected raises PropertyChanged, so bound check boxes can show the
            // change.
            checkBoxOverlayData.IsSelected = false;
        }
    }

    protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
}
