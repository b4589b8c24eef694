/*
 * Shows a table of individuals whose sample-type columns can be switched on and off, and passes
 * the row a user double-clicks, or whose button is clicked, to handlers supplied by the owner. The
 * owner sets the rows, the sample types to show, a flag for the observation-change button and the
 * two callbacks. Setting the sample types through the property runs the column pass, which matches
 * each column's id against the ids of the given types. The click handlers find the clicked row in
 * the visual tree and hand its data item to the matching callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using KREG.Models;
using KREG.Models.DTO;
using KREG.PropertyChangedExt;
using KREG.ViewModels.Common;

namespace KREG.View.UserControls
{
    [WeaverImplementationDoNotEdit]
    public partial class IndividTabellControl : UserControl
    {
        /// <summary>
        /// Callbacks supplied by the owner; left unset, the click handlers do nothing beyond their
        /// row lookup.
        /// </summary>
        private Action<DtoIndivid> doubleClick;
        private Action<DtoIndivid> stationNrClick;

        #region Bindings

        #region IndividerTable
        public ObservableCollection<DtoIndivid> IndividerTable
        {
            get => (ObservableCollection<DtoIndivid>)GetValue(IndividerTableDependencyProperty);
            set
            {
                if (Equals(IndividerTable, value))
                    return;
                SetValue(IndividerTableDependencyProperty, value);
                RaisePropertyChanged();
            }
        }

        public static readonly DependencyProperty IndividerTableDependencyProperty =
            DependencyProperty.Register("IndividerTable", typeof(ObservableCollection<DtoIndivid>), typeof(IndividTabellControl));
        #endregion

        #region ProvtyperToDisplay
        
        public IEnumerable<AdwIndProvtyp> ProvtyperToDisplay
        {
            get => (IEnumerable<AdwIndProvtyp>)GetValue(ProvtyperToDisplayDependencyProperty);
            set
            {
                if (Equals(ProvtyperToDisplay, value))
                    return;
                SetValue(ProvtyperToDisplayDependencyProperty, value);
                // Column visibility is recalculated here, after the new value is stored, so the
                // pass reads the list just set.
                DisplayColumnsForIncludedProvtyper();
                RaisePropertyChanged();
            }
        }

        public static readonly DependencyProperty ProvtyperToDisplayDependencyProperty =
            DependencyProperty.Register("ProvtyperToDisplay", typeof(List<AdwIndProvtyp>), typeof(IndividTabellControl));


        #endregion

        #region ShowObservationChangeButton

        public bool ShowObservationChangeButton
        {
            get => (bool)GetValue(ShowObservationChangeButtonDependencyProperty);
            set
            {
                if (ShowObservationChangeButton == value)
                    return;
                SetValue(ShowObservationChangeButtonDependencyProperty, value);
                RaisePropertyChanged();
            }
        }

        public static readonly DependencyProperty ShowObservationChangeButtonDependencyProperty =
            DependencyProperty.Register("ShowObservationChangeButton", typeof(bool), typeof(IndividTabellControl));

        #endregion

        #region Events

        public Action<DtoIndivid> DoubleClick
        {
            get => doubleClick;
            set => Set(ref doubleClick, value);
        }

        public Action<DtoIndivid> StationNrClick
        {
            get => stationNrClick;
            set => Set(ref stationNrClick, value);
        }

        #endregion

        #endregion

        public IndividTabellControl()
        {
            InitializeComponent();
            // Makes the grid's bindings resolve against this control's own properties rather than
            // an inherited data context.
            TabellGrid.DataContext = this;
        }

        private void Control_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is DataGrid grid))
                return;

            if (e.OriginalSource == null)
                return;
            
            // The busy cursor is set before the row lookup and the callback run.
            HandleCursor.SetBusyState();

            // Finds the row that holds the clicked element; a double-click on a header or empty
            // space gives no row, so the callback receives null.
            var dataC = (DtoIndivid)(ItemsControl.ContainerFromElement(grid, e.OriginalSource as DependencyObject) as DataGridRow)?.DataContext;

            DoubleClick?.Invoke(dataC);
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // The button sits inside a row template, so the row is found by walking up from the
            // button.
            var dataC = (DtoIndivid)GetParent<DataGridRow>((Button)sender)?.DataContext;
            StationNrClick?.Invoke(dataC);
        }

        /// <summary>
        /// Walks up the visual tree one parent at a time until an element of the requested type is
        /// found; reaching the root without a match returns null.
        /// </summary>
        private static TargetType GetParent<TargetType>(DependencyObject o) where TargetType : DependencyObject
        {
            if (o == null || (o is TargetType))
            {
                return (TargetType)o;
            }
            return GetParent<TargetType>(VisualTreeHelper.GetParent(o));
        }

        /// <summary>
        /// Columns that are not CustomDataGridTextColumn are left untouched. Custom columns without
        /// an id are always shown. Custom columns with an id are hidden first and shown only when
        /// the id, parsed as an integer, is among the requested type ids: for example a column with
        /// id "12" is visible only if a type with Id 12 is in the list.
        /// </summary>
        private void DisplayColumnsForIncludedProvtyper()
        {
            var provtyperToBeDisplayed = ProvtyperToDisplay.Select(s=>s.Id).ToList();
            foreach (var col in DataGrid.Columns)
            {
                var colTest = col as CustomDataGridTextColumn;
                // A null colTest also lands here, and the helper then returns without changing
                // anything.
                if (colTest?.IndividProvId == null)
                {
                    MakeMandatoryColumnVisible(colTest);
                    continue;
                }

                HideColumn(colTest);

                if (provtyperToBeDisplayed.Contains(Convert.ToInt32(colTest?.IndividProvId)))
                {
                    ShowColumn(colTest);
                }
                else
                {
                    HideColumn(colTest);
                }
            }
        }

        private static void MakeMandatoryColumnVisible(System.Windows.Controls.DataGridColumn customColumn)
        {
            if (customColumn == null)
                return;

            customColumn.Visibility = Visibility.Visible;
        }

        private static void HideColumn(System.Windows.Controls.DataGridColumn customColumn)
        {
            if (customColumn == null)
                return;

            customColumn.Visibility = Visibility.Collapsed;
        }

        private static void ShowColumn(System.Windows.Controls.DataGridColumn customColumn)
        {
            if (customColumn == null)
                return;

            customColumn.Visibility = Visibility.Visible;
        }
    }

    /// <summary>
    /// Text column that carries the sample-type id used to decide its visibility; columns with no
    /// id count as always visible.
    /// </summary>
    public class CustomDataGridTextColumn : DataGridTextColumn
    {
        public string IndividProvId { get; set; }
    }
}
