/*
 * Keeps two lists of environment data types for a fishing record, each entry paired with a
 * selected flag, and writes selections to storage through a list service and a unit of work. The
 * constructor loads every default type and puts the general-value and environmental-parameter
 * categories into the first and second lists, all unselected. GetParametersBySelection rebuilds
 * both lists and flags the types already stored for the given observation type and collection
 * opportunity. The save methods add or delete one stored parameter and commit at once. All three
 * public methods do nothing when the observation type is Saknas or the opportunity is Ej.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Services.Interfaces;
using KREG.ViewModels.Plan.Interfaces;
using PropertyChanged;

namespace KREG.ViewModels.Plan
{
    [AddINotifyPropertyChangedInterface]
    public class PlanFiskeOmgivningsDataVm : IPlanFiskeOmgivningsDataVm
    {
        private readonly IAdwOmgivningsDefaultDataService OmgivningsDefaultDataService;
        private readonly IKregOmgivningDataListaService KregOmgivningDataListaService;
        /// <summary>
        /// Bound to the unit of work's Complete, so each save or delete is committed immediately;
        /// its int result is ignored.
        /// </summary>
        private readonly Func<int> UnitOfWorkComplete;

        public IEnumerable<AdwOmgivningsdatatyp> DefaultOmgivningsData { get; set; }
        public KregFiske Fiske { get; set; }
        /// <summary>
        /// Tuples are immutable, so a flag is changed by replacing the whole entry rather than
        /// editing it.
        /// </summary>
        public ObservableCollection<Tuple<AdwOmgivningsdatatyp, bool>> DefaultOmgivningsDataFirst { get; set; }
        public ObservableCollection<Tuple<AdwOmgivningsdatatyp, bool>> DefaultOmgivningsDataSecond { get; set; }

        public PlanFiskeOmgivningsDataVm(KregFiske fiske, IKregOmgivningDataListaService kregOmgivningDataListaService, IAdwOmgivningsDefaultDataService adwOmgivningsDefaultDataService, Repository.Interfaces.IUnitOfWork unitOfWork)
        {
            Fiske = fiske;
            
            UnitOfWorkComplete = unitOfWork.Complete;
            KregOmgivningDataListaService = kregOmgivningDataListaService;
            OmgivningsDefaultDataService = adwOmgivningsDefaultDataService;
            DefaultOmgivningsDataFirst = new ObservableCollection<Tuple<AdwOmgivningsdatatyp, bool>>();
            DefaultOmgivningsDataSecond = new ObservableCollection<Tuple<AdwOmgivningsdatatyp, bool>>();

            DisplayDefaultOmgivningsdata();
        }

        public void SaveSelectedOmgivningsData(int parameterReferensId, ObservationType observationType, CollectionOpportunity collectionOpportunity)
        {
            if (GuardClauseOmgivningsData(observationType, collectionOpportunity))
                return;

            // Checking first keeps a repeated selection from adding a duplicate parameter for the
            // same fishing, type, opportunity and observation type.
            if (KregOmgivningDataListaService.ParameterExists(Fiske.Id, parameterReferensId, collectionOpportunity, observationType))
                return;

            var parameter = KregOmgivningDataListaService.CreateParameter(parameterReferensId, collectionOpportunity, observationType);
            // The new parameter reaches the store through the fishing's collection, before the
            // commit below.
            Fiske.KregOmgivningsLista.Add(parameter);
            UnitOfWorkComplete();
        }

        public void SaveUnSelectedOmgivningsData(int parameterReferensId, ObservationType observationType, CollectionOpportunity collectionOpportunity)
        {
            if (GuardClauseOmgivningsData(observationType, collectionOpportunity))
                return;

            // When nothing is stored, deleting and committing are both skipped.
            if (!KregOmgivningDataListaService.ParameterExists(Fiske.Id, parameterReferensId, collectionOpportunity, observationType))
                return;

            KregOmgivningDataListaService.DeleteParameter(Fiske.Id, parameterReferensId, collectionOpportunity, observationType);
            UnitOfWorkComplete();
        }

        public void GetParametersBySelection(ObservationType observationType, CollectionOpportunity collectionOpportunity)
        {
            if (GuardClauseOmgivningsData(observationType, collectionOpportunity))
                return;

            // Rebuilding resets every flag to false, so types marked under an earlier selection
            // don't stay marked.
            ClearOmgivningsDataParameterar();
            
            var kregOmgivningsLista = KregOmgivningDataListaService.GetParameters(Fiske.Id, collectionOpportunity, observationType).ToList();
            // Subset is given the key selectors that match list entries to stored entries, by
            // OmgdtypId against OmgivningsDataTypId.
            var firstMarkedCollection = DefaultOmgivningsDataFirst.Subset(kregOmgivningsLista, a => a.Item1.OmgdtypId, b => b.OmgivningsDataTypId);
            MarkSeklectedParameters(DefaultOmgivningsDataFirst, firstMarkedCollection);

            var secondMarkedCollection = DefaultOmgivningsDataSecond.Subset(kregOmgivningsLista, a => a.Item1.OmgdtypId, b => b.OmgivningsDataTypId);
            MarkSeklectedParameters(DefaultOmgivningsDataSecond, secondMarkedCollection);
        }


        #region Private Methods

        private void DisplayDefaultOmgivningsdata()
        {
            // Reassigned on each call, so every reload asks the service again; types of any other
            // category stay in this list but appear in neither displayed list.
            DefaultOmgivningsData = new List<AdwOmgivningsdatatyp>(OmgivningsDefaultDataService.GetAllOmgivningsDataOrderById());

            // Each displayed list is ordered by Sortering, not by the service's Id order.
            var firstUnitOfMeasure = DefaultOmgivningsData.Where(m => m.OmgKategori == EnvironmentalCategory.AllmannaVarden).OrderBy(h => h.Sortering);
            var secondVariable = DefaultOmgivningsData.Where(m => m.OmgKategori == EnvironmentalCategory.Miljoparametrar).OrderBy(m => m.Sortering);

            foreach (var omgivningsDefaultData in firstUnitOfMeasure)
            {
                var defaultOmgivningsData = Tuple.Create(omgivningsDefaultData, false);
                DefaultOmgivningsDataFirst.Add(defaultOmgivningsData);  
            }

            foreach (var omgivningsDefaultData in secondVariable)
            {
                var defaultOmgivningsData = Tuple.Create(omgivningsDefaultData, false);
                DefaultOmgivningsDataSecond.Add(defaultOmgivningsData);
            }
        }

        /// <summary>
        /// True means the caller should skip its work.
        /// </summary>
        private static bool GuardClauseOmgivningsData(ObservationType observationType, CollectionOpportunity collectionOpportunity)
        {
            return observationType == ObservationType.Saknas || collectionOpportunity == CollectionOpportunity.Ej;
        }

        private static void MarkSeklectedParameters(IList<Tuple<AdwOmgivningsdatatyp, bool>> allParameters, IEnumerable<Tuple<AdwOmgivningsdatatyp, bool>> parametersToMarkSelected)
        {
            // Copied first, because the subset may be computed lazily from the list that this loop
            // changes.
            foreach (var parameter in parametersToMarkSelected.ToList())
            {
                var omgivningsParameter = Tuple.Create(parameter.Item1, true);
                // IndexOf and Remove find the entry by tuple value equality; removing it and
                // inserting the flagged copy at the same index keeps its position, so a bound view
                // shows it in place.
                var indexOfParamter = allParameters.IndexOf(parameter);
                allParameters.Remove(parameter);
                allParameters.Insert(indexOfParamter, omgivningsParameter);
            }
        }

        private void ClearOmgivningsDataParameterar()
        {
            // Both lists are emptied before reloading so the defaults are not appended a second
            // time.
            DefaultOmgivningsDataFirst.Clear();
            DefaultOmgivningsDataSecond.Clear();
            DisplayDefaultOmgivningsdata();
        }

        #endregion

    }
}
