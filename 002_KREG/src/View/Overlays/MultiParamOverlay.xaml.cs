/*
 * Shows a dialog with one button for each MultiParamOverlayData entry, each showing its title and
 * current choice. Clicking a button opens that entry's own inner dialog, built from the current
 * choice. A result from it becomes the new choice, and the entry's post-select hook then runs.
 * Save validates the entries in list order. Only if every entry passes does it build a dictionary
 * from titles to choices, record Save and close. Abort records Abort and clears the result.
 * Callers read GetLastAction and GetResult after ShowDialog returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using KREG.BusinessRules.Common;
using KREG.Common.Enums;

namespace KREG.View.Overlays
{
    public partial class MultiParamOverlay : IOverlayGenericResult<Dictionary<string, object>>, INotifyPropertyChanged
    {
        /// <summary>
        /// Null until Save succeeds; a failed validation or Abort sets it back to null.
        /// </summary>
        private Dictionary<string, object> Result;
        /// <summary>
        /// Stays at the enum's default value if the window is closed by some path other than Save
        /// or Abort.
        /// </summary>
        private OverlayLastAction lastAction;
        public ObservableCollection<MultiParamOverlayData> OverlayContent
        {
            get => _overlayContent;
            set
            {
                // Equals on a collection instance compares references, so only assigning a
                // different collection raises the notification.
                if (Equals(_overlayContent, value)) return;
                _overlayContent = value;
                NotifyOfPropertyChange();
            }
        }

        public string OverlayTitle
        {
            get => _overlayTitle;
            set
            {
                if (string.Equals(_overlayTitle, value, StringComparison.Ordinal)) return;
                _overlayTitle = value;
                NotifyOfPropertyChange();
            }
        }

        private ObservableCollection<MultiParamOverlayData> _overlayContent;
        private string _overlayTitle;

        public event PropertyChangedEventHandler PropertyChanged;

        public MultiParamOverlay(string overlayTitle, IEnumerable<MultiParamOverlayData> overlayContent)
        {
            Owner = App.MainWindow;
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;

            OverlayTitle = overlayTitle;

            // The entries are copied into a collection this window owns before
            // InitializeComponent, so the bindings find them in place. A null overlayContent
            // throws in the foreach.
            OverlayContent = new ObservableCollection<MultiParamOverlayData>();
            Result = null;
            foreach (var item in overlayContent) OverlayContent.Add(item);

            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            InitializeComponent();

            OverlayGrid.DataContext = this;
            WindowStyle = WindowStyle.None;
        }

        protected void NotifyOfPropertyChange([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public OverlayLastAction GetLastAction()
        {
            return lastAction;
        }

        public Dictionary<string, object> GetResult()
        {
            return Result;
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            KREG.ViewModels.Common.HandleCursor.SetBusyState();
            base.OnMouseLeftButtonDown(e);
            DragMove();
        }

        // Redirect scroll event to parent
        private void Mouse_previewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // Marking the event handled keeps the inner control from consuming the wheel. Raising
            // a fresh MouseWheel event on the parent lets an enclosing scroll area scroll instead.
            // Events another handler has already handled are left alone.
            if (e.Handled) return;
            e.Handled = true;

            // The cast throws InvalidCastException if the handler is attached to something that is
            // not a Control.
            var current = (Control)sender;
            var evt = new System.Windows.Input.MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
                { RoutedEvent = MouseWheelEvent, Source = sender };
            (current.Parent as UIElement)?.RaiseEvent(evt);
        }

        private void LwButton_OnClick(object sender, RoutedEventArgs e)
        {
            KREG.ViewModels.Common.HandleCursor.SetBusyState();
            var button = sender as Button;
            // The button's Tag holds the entry it stands for; the view sets this through a
            // binding.
            var tag = button?.Tag as MultiParamOverlayData;

            // The inner overlay gets the current choice, so it can start from the value already
            // selected.
            var innerOverlay = tag.InitInnerOverlay.Invoke(tag.Choice);
            innerOverlay.ShowInTaskbar = false;
            // ShowDialog blocks here until the inner overlay closes.
            innerOverlay.ShowDialog();
            // Avbryt leaves the choice, and the choices that follow from it, as they were.
            if ((innerOverlay as IOverlayGenericResult<object>)?.GetLastAction() == OverlayLastAction.Abort) return;

            // The choice is replaced by the inner overlay's result. An inner overlay closed without
            // one, or one that does not implement IOverlayGenericResult<object>, leaves the current
            // choice as it was. Setting Choice also refreshes the button text through ChoiceString.
            var innerResult = (innerOverlay as IOverlayGenericResult<object>)?.GetResult();
            if (innerResult == null) return;
            tag.Choice = innerResult;
            tag.PostSelectFunc?.Invoke(tag.Choice);
        }

        private void BtnAbort_OnClick(object sender, RoutedEventArgs e)
        {
            KREG.ViewModels.Common.HandleCursor.SetBusyState();
            lastAction = OverlayLastAction.Abort;
            Result = null;
            Close();
        }

        private void BtnSave_OnClick(object sender, RoutedEventArgs e)
        {
            KREG.ViewModels.Common.HandleCursor.SetBusyState();
            
            // A new dictionary is built on each Save attempt, so results from an earlier failed
            // attempt do not remain.
            Result = new Dictionary<string, object>();

            // Entries are checked in list order, and the first failure stops the loop. With three
            // entries and the second failing, the first is added, then Result is set to null, a
            // warning is shown and the window stays open for correction.
            foreach (var item in OverlayContent)
            {
                if (item.ValidationFunc != null)
                {
                    KREG.BusinessRules.Common.ValidationResult validation = item.ValidationFunc.Invoke(item.Choice);
                    if (!validation.Succeeded)
                    {
                        Result = null;
                        new MessageOverlay(validation.Message, MessageSeverity.Warning)
                                { ShowInTaskbar = false }.ShowDialog();
                        return;
                    }
                }
                // Dictionary.Add throws ArgumentException if two entries share a title, and
                // ArgumentNullException if a title is null.
                Result.Add(item.Title, item.Choice);
            }

            // Save is recorded only after every entry has passed validation.
            lastAction = OverlayLastAction.Save;
            Close();
        }
    }
}
