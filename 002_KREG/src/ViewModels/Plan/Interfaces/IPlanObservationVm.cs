/*
 * Plan view model for observations on a KregFiske: it holds chosen observations, fangstomraden and
 * stations with the current selections, and offers calls to define, delete and show observations
 * and to select, remove, save or refresh stations.
 */
using KREG.Models;
using KREG.View.Plan;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace KREG.ViewModels.Plan.Interfaces
{
    public interface IPlanObservationVm
    {
        #region PROPERTIES

        ObservableCollection<KregObservation> ChoosenObs { get; set; }
        ObservableCollection<AdwFangstomrade> Fangstomraden { get; set; }
        KregFiske Fiske { get; set; }
        AdwFangstomrade SelectedFangstomrade { get; set; }
        KregObservation SelectedObservation { get; set; }
        ObservableCollection<AdwStation> Stationer { get; set; }

        #endregion PROPERTIES

        #region FUNCTIONS

        void DefineObservation();

        /// <summary>
        /// saveContext is a bool flag, also taken by SaveStation.
        /// </summary>
        void DeleteObservation(bool saveContext);

        void DisplayObservationInfo();

        /// <summary>
        /// Takes the concrete PlanObservationCanvas, so this contract depends on the view type.
        /// </summary>
        void SetView(PlanObservationCanvas view);

        void SelectAllStations();

        void RemoveAllStations();

        void SaveStation(AdwStation station, bool saveContext);

        void RefreshStationList(AdwFangstomrade fangstomrade);

        void RefreshObservationList();

        #endregion FUNCTIONS
    }
}
