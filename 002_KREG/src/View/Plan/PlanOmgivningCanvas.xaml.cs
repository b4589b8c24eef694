/*
 * A WPF page for choosing an ObservationType and a CollectionOpportunity through two pairs of
 * mutually exclusive buttons, and for toggling environment data types for that combination. Its
 * main grid is bound to the injected view model, while the four buttons are bound to the page
 * itself, so the State properties reach them through PropertyChanged. Each button click sets its
 * own flag, clears its partner's, and asks the view model for parameters for the resulting
 * combination. Each checkbox toggle saves or removes the type id in its Tag for that same
 * combination.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using KREG.Common.Enums;
using KREG.View.Interface;
using KREG.ViewModels.Common;
using KREG.ViewModels.Plan.Interfaces;

namespace KREG.View.Plan
{
    public partial class PlanOmgivningCanvas : Page, ICanvas, INotifyPropertyChanged
    {
        /// <summary>
        /// Set once in the constructor and also used as the main grid's DataContext; every save and
        /// parameter lookup goes through it.
        /// </summary>
        private readonly IPlanFiskeOmgivningsDataVm PlanFiskeOmgivningsDataVm;
        private IBanner _homeBanner;
        /// <summary>
        /// These four flags form two pairs, Observation/RepresentativPunkt and Laggning/Vittjning;
        /// the click handlers keep at most one flag of each pair true.
        /// </summary>
        private bool _stateObservation;
        private bool _stateRepresentativPunkt;
        private bool _stateVittjning;
        private bool _stateLaggning;

        public event PropertyChangedEventHandler PropertyChanged;

        public IBanner HomeBanner
        {
            get => _homeBanner;
            set
            {
                if (Equals(_homeBanner, value)) return;
                _homeBanner = value;
                OnPropertyChanged();
            }
        }

        public bool StateRepresentativPunkt
        {
            get => _stateRepresentativPunkt;
            set
            {
                if (_stateRepresentativPunkt == value) return;
                _stateRepresentativPunkt = value;
                OnPropertyChanged();
            }
        }

        public bool StateObservation
        {
            get => _stateObservation;
            set
            {
                if (_stateObservation == value) return;
                _stateObservation = value;
                OnPropertyChanged();
            }
        }

        public bool StateLaggning
        {
            get => _stateLaggning;
            set
            {
                if (_stateLaggning == value) return;
                _stateLaggning = value;
                OnPropertyChanged();
            }
        }

        public bool StateVittjning
        {
            get => _stateVittjning;
            set
            {
                if (_stateVittjning == value) return;
                _stateVittjning = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// InitializeComponent must run first so the named elements exist; the initial state is set
        /// before the buttons get this page as DataContext, so their bindings start from the
        /// selected state.
        /// </summary>
        public PlanOmgivningCanvas(IBanner homeBanner, IPlanFiskeOmgivningsDataVm planFiskeOmgivningsDataVm)
        {
            InitializeComponent();

            PlanFiskeOmgivningsDataVm = planFiskeOmgivningsDataVm;
            MainGrid.DataContext = planFiskeOmgivningsDataVm;

            HomeBanner = homeBanner;
            SetInitialState();

            BtnRepresentativPunkt.DataContext = this;
            BtnObservation.DataContext = this;
            BtnLaggning.DataContext = this;
            BtnVittjning.DataContext = this;
        }

        /// <summary>
        /// Always allows closing; nothing is pending, since every checkbox toggle is saved as soon
        /// as it happens.
        /// </summary>
        public bool CloseRoutine()
        {
            return true;
        }

        private void Btn_RepresentativPunkt_Click(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // Only the partner flag is cleared; the other pair keeps its value, so the collection
            // opportunity stays as it was.
            StateRepresentativPunkt = true;
            StateObservation = false;

            DisplayParametersForSelection();
        }

        private void Btn_Observation_Click(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            StateObservation = true;
            StateRepresentativPunkt = false;

            DisplayParametersForSelection();
        }

        private void Btn_Laggning_Click(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            StateLaggning = true;
            StateVittjning = false;

            DisplayParametersForSelection();
        }

        private void Btn_Vittjning_Click(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            StateVittjning = true;
            StateLaggning = false;

            DisplayParametersForSelection();
        }

        #region Events

        private void CheckBox_OmgData_UnChecked(object sender, RoutedEventArgs e)
        {
            // Only ToggleButton senders are handled, and their Tag must hold a boxed int for the
            // cast below.
            if (!(sender is ToggleButton chb)) return;
            HandleCursor.SetBusyState();

            var observationType = GetObservationType();
            var collectionOpportunity = GetCollectionOpportunity();
            int omgivningDataTypeId = (int)chb.Tag;

            // Removes the type for the combination currently selected by the buttons, not for any
            // other combination.
            PlanFiskeOmgivningsDataVm.SaveUnSelectedOmgivningsData(omgivningDataTypeId, observationType, collectionOpportunity);
        }

        private void CheckBox_OmgData_Checked(object sender, RoutedEventArgs e)
        {
            if (!(sender is ToggleButton chb)) return;
            HandleCursor.SetBusyState();

            ObservationType observationType = GetObservationType();
            CollectionOpportunity collectionOpportunity = GetCollectionOpportunity();
            int omgivningDataTypeId = (int)chb.Tag;

            PlanFiskeOmgivningsDataVm.SaveSelectedOmgivningsData(omgivningDataTypeId, observationType, collectionOpportunity);
        }

        private void Mouse_previewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A wheel event already marked handled is left alone, so a forwarded event is not
            // forwarded a second time.
            if (e.Handled) return;
            // Marking the event handled stops the inner control from using the wheel; a new
            // MouseWheel event raised on the parent lets an outer container respond to it instead.
            e.Handled = true;
            MouseWheelEventArgs mwe = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            mwe.RoutedEvent = MouseWheelEvent;
            mwe.Source = sender;
            (((Control)sender).Parent as UIElement)?.RaiseEvent(mwe);
        }
        #endregion

        /// <summary>
        /// Goes through the click handlers, so the view model is queried twice: first with
        /// (RepresentativePoint, Undetermined), because no collection flag is set yet, then with
        /// (RepresentativePoint, ReceiptOfCatch).
        /// </summary>
        private void SetInitialState()
        {
            Btn_RepresentativPunkt_Click(this, null);
            Btn_Laggning_Click(this, null);
        }

        private ObservationType GetObservationType()
        {
            // Observation is checked before RepresentativPunkt; Undetermined is returned only when
            // both are false.
            if (StateObservation) return ObservationType.Observation;
            return StateRepresentativPunkt ? ObservationType.RepresentativePoint : ObservationType.Undetermined;
        }

        private CollectionOpportunity GetCollectionOpportunity()
        {
            // Laggning maps to ReceiptOfCatch and Vittjning to Lift; Undetermined is returned only
            // when neither flag is set.
            if (StateLaggning) return CollectionOpportunity.ReceiptOfCatch;
            return StateVittjning ? CollectionOpportunity.Lift : CollectionOpportunity.Undetermined;
        }

        private void DisplayParametersForSelection()
        {
            ObservationType observationType = GetObservationType();
            CollectionOpportunity collectionOpportunity = GetCollectionOpportunity();
            // The call's result is not used here.
            PlanFiskeOmgivningsDataVm.GetParametersBySelection(observationType, collectionOpportunity);
        }

        /// <summary>
        /// CallerMemberName supplies the property name, so the setters call this without arguments
        /// and the button bindings are notified of the right property.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
