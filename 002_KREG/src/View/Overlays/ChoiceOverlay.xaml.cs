using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.ViewModels.Common;
using KREG.XAML.Enums;

namespace KREG.View.Overlays
{
    /// <summary>
    /// Lists the choices of a ChoiceOverlayData, one button each. A click returns that choice;
    /// Avbryt returns the current choice.
    /// </summary>
    public partial class ChoiceOverlay : IOverlayGenericResult<Tuple<string, string, object>>
    {
        private Tuple<string, string, object> result;
        private OverlayLastAction lastAction;

        public ChoiceOverlay(ChoiceOverlayData data, ColorCoding colorCoding = ColorCoding.Standard)
        {
            Owner = App.MainWindow;
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            InitializeComponent();
            OverlayGrid.DataContext = data;
            WindowStyle = WindowStyle.None;

            var brushKey = GetHeaderBrushKey(colorCoding);
            if (brushKey != null)
                HeaderBorder.Background = TryFindResource(brushKey) as Brush;

            if (data.ObjectIsLongText)
                ScrollViewer.SetHorizontalScrollBarVisibility(ChoiceListView, ScrollBarVisibility.Disabled);

            ChoiceListView.ItemsSource = data.Choices;
            // Callers build a new tuple for the current choice, so it is matched by its object, or
            // by its text where the objects are null (the year list).
            ChoiceListView.SelectedItem = data.CurrentChoice == null
                ? null
                : data.Choices.FirstOrDefault(c => Equals(c.Item3, data.CurrentChoice.Item3)
                                                   && (c.Item3 != null || c.Item1 == data.CurrentChoice.Item1));
            // The list can only scroll once it is laid out.
            if (ChoiceListView.SelectedItem != null)
                Loaded += (sender, e) => ChoiceListView.ScrollIntoView(ChoiceListView.SelectedItem);
        }

        /// <summary>
        /// Null until a choice is clicked; the current choice after Avbryt.
        /// </summary>
        public Tuple<string, string, object> GetResult()
        {
            return result;
        }

        public OverlayLastAction GetLastAction()
        {
            return lastAction;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            HandleCursor.SetBusyState();
            base.OnMouseLeftButtonDown(e);
            DragMove();
        }

        /// <summary>
        /// None leaves the header uncoloured (Default is Standard).
        /// </summary>
        private static string GetHeaderBrushKey(ColorCoding colorCoding)
        {
            switch (colorCoding)
            {
                case ColorCoding.Standard:
                    return StandardBrushes.StandardBrush.GetDisplayName();
                case ColorCoding.Observation:
                    return StandardBrushes.ObsBrush.GetDisplayName();
                case ColorCoding.Yellow:
                    return StandardBrushes.VarningBrush.GetDisplayName();
                case ColorCoding.Firebrick:
                    return StandardBrushes.DangerBrush.GetDisplayName();
                default:
                    return null;
            }
        }

        private void BtnChoice_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button btn)) return;
            HandleCursor.SetBusyState();
            result = (Tuple<string, string, object>)btn.Tag;
            lastAction = OverlayLastAction.Ok;
            Close();
        }

        private void BtnAbort_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            result = ((ChoiceOverlayData)OverlayGrid.DataContext).CurrentChoice;
            lastAction = OverlayLastAction.Abort;
            Close();
        }
    }
}
