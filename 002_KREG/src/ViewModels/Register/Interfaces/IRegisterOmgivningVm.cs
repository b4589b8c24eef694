/*
 * Register view model for omgivning: it holds observation lists and the selection, and offers
 * observation delete and save, GPS position, three Select calls, vegetation and substrat adding,
 * substrat delete, button status checks and parameter value saving.
 */
using KREG.Common.Enums;
using KREG.Models;
using System.Collections.ObjectModel;

namespace KREG.ViewModels.Register.Interfaces
{
    public interface IRegisterOmgivningVm
    {
        #region PROPERTIES

        ObservableCollection<KregObservation> ReseObservationer { get; set; }
        KregObservation SelectedObservation { get; set; }
        /// <summary>
        /// Each available KregObservation is paired with a bool flag.
        /// </summary>
        ObservableCollection<System.Tuple<KregObservation, bool>> AvaliableObservations { get; set; }

        #endregion PROPERTIES

        #region FUNCTIONS

        void DeleteObservation();

        void GetCurrentPosition(bool gpsAutoUpdateEnabled);

        void SaveSelectedObservation();

        void SelectKarteringsmetod();

        void SelectAntalRedskap();

        void SelectTradalgTackningsgrad();

        void AddVegetation();

        void AddSubstrat();

        void DeleteSubstrat(KregOmgivningsSubstrat tag);

        bool GetStatusForButtonAddVegetation();

        bool GetStatusForButtonAddSubstrat();

        bool GetStatusForButtonAddRedskapsskada();

        bool GetStatusForButtonAddStorning();

        /// <summary>
        /// value is a nullable decimal and is saved with a ProvStatus.
        /// </summary>
        void SaveParameterValue(KregOmgivningsDataParameter omgParam, decimal? value, ProvStatus status);

        #endregion FUNCTIONS
    }
}
