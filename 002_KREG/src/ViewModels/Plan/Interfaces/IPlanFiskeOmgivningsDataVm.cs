/*
 * Plan view model for omgivningsdata on a KregFiske: it fetches parameters for an ObservationType
 * and CollectionOpportunity pair, and saves selected or unselected ones by parameterReferensId
 * under that same pair.
 */
using KREG.Common.Enums;
using KREG.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace KREG.ViewModels.Plan.Interfaces
{
    public interface IPlanFiskeOmgivningsDataVm
    {
        #region PROPERTIES

        IEnumerable<AdwOmgivningsdatatyp> DefaultOmgivningsData { get; set; }
        /// <summary>
        /// Each entry pairs an AdwOmgivningsdatatyp with a bool flag; the entries are split across
        /// this First list and the Second one below.
        /// </summary>
        ObservableCollection<Tuple<AdwOmgivningsdatatyp, bool>> DefaultOmgivningsDataFirst { get; set; }
        ObservableCollection<Tuple<AdwOmgivningsdatatyp, bool>> DefaultOmgivningsDataSecond { get; set; }
        KregFiske Fiske { get; set; }

        #endregion PROPERTIES

        #region FUNCTIONS

        void GetParametersBySelection(ObservationType observationType, CollectionOpportunity collectionOpportunity);

        void SaveSelectedOmgivningsData(int parameterReferensId, ObservationType observationType, CollectionOpportunity collectionOpportunity);

        void SaveUnSelectedOmgivningsData(int parameterReferensId, ObservationType observationType, CollectionOpportunity collectionOpportunity);

        #endregion FUNCTIONS
    }
}
