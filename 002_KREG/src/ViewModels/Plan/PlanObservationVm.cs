/*
 * Lets the user turn stations into planned observations for one fiske, one catch area at a time.
 * Three bound collections work together: the catch areas of the fiske's area, the stations of the
 * selected catch area that have no observation yet, and every observation of the fiske. Saving a
 * station moves it from the station list to the observation list, and deleting an observation
 * moves its station back. The selected catch area is kept in a static field so that a later
 * instance for the same area reopens it. The view must be attached through SetView before any
 * selection changes, since the selection setters drive its buttons.
 */
using System.Collections.ObjectModel;

using System.ComponentModel;

using System.Linq;

using System.Runtime.CompilerServices;

using KREG.Common.Extensions;

using KREG.Models;

using KREG.Repository.Interfaces;

using KREG.Services.Interfaces;

using KREG.View.Overlays;

using KREG.View.Plan;

using KREG.ViewModels.Common;



// ReSharper disable once CheckNamespace

namespace KREG.ViewModels.Plan

{

    public class PlanObservationVm : Interfaces.IPlanObservationVm, INotifyPropertyChanged

    {



        private readonly IKregObservationService KregObservationService;

        private readonly IAdwStationService AdwStationServcie;

        private readonly IAdwFangstomradeService AdwFangstomradeService;

        private AdwFangstomrade selectedFangstomrade;

        private PlanObservationCanvas planObservationCanavas;

        private KregObservation selectedObservation;

        /// <summary>
        /// Shared across instances; the constructor drops it when its AreaId differs from the new
        /// fiske's area.
        /// </summary>
        private static AdwFangstomrade SavedFangstomrade;



        private readonly System.Func<int> UnitOfWorkComplete;



        private KregFiske _fiske;

        private ObservableCollection<AdwFangstomrade> _fangstomraden;

        private ObservableCollection<AdwStation> _stationer;

        private ObservableCollection<KregObservation> _choosenObs;



        public event PropertyChangedEventHandler PropertyChanged;



        public KregObservation SelectedObservation

        {

            get => selectedObservation;

            set

            {

                if (Equals(selectedObservation, value)) return;

                selectedObservation = value;

                OnPropertyChanged();



                // The info button follows whether an observation is selected;
                // planObservationCanavas is used directly, so SetView must have run.
                if (selectedObservation != null)

                {

                    planObservationCanavas.EnableInfoButton();

                }

                else

                {

                    planObservationCanavas.DisableInfoButton();

                }

            }

        }



        public KregFiske Fiske

        {

            get => _fiske;

            set

            {

                if (Equals(_fiske, value)) return;

                _fiske = value;

                OnPropertyChanged();

            }

        }

        public ObservableCollection<AdwFangstomrade> Fangstomraden

        {

            get => _fangstomraden;

            set

            {

                if (Equals(_fangstomraden, value)) return;

                _fangstomraden = value;

                OnPropertyChanged();

            }

        }

        public ObservableCollection<AdwStation> Stationer

        {

            get => _stationer;

            set

            {

                if (Equals(_stationer, value)) return;

                _stationer = value;

                OnPropertyChanged();

            }

        }

        public ObservableCollection<KregObservation> ChoosenObs

        {

            get => _choosenObs;

            set

            {

                if (Equals(_choosenObs, value)) return;

                _choosenObs = value;

                OnPropertyChanged();

            }

        }

        public AdwFangstomrade SelectedFangstomrade

        {

            get => selectedFangstomrade;

            set

            {

                if (Equals(selectedFangstomrade, value)) return;

                selectedFangstomrade = value;

                OnPropertyChanged();

                // Stored statically before the lists refresh so that the next instance can reopen
                // the same catch area.
                SavedFangstomrade = selectedFangstomrade;

                // Uppdaterar bägge listor av Observationer och Stationer

                RefreshObservationList();

                // Runs after the observation refresh because it hides every station that already
                // has an observation in ChoosenObs.
                RefreshStationList(selectedFangstomrade);

                planObservationCanavas.SetAllStnButtonStyle(selectedFangstomrade != null);

            }

        }



        public PlanObservationVm(

            KregFiske fiske,

            IKregObservationService kregObservationServiceKregFiske,

            IAdwStationService adwStationServcie,

            IAdwFangstomradeService adwFangstomradeService,

            IUnitOfWork unitOfWork

            )

        {

            UnitOfWorkComplete = unitOfWork.Complete;



            Fiske = fiske;

            Fangstomraden = new ObservableCollection<AdwFangstomrade>();

            Stationer = new ObservableCollection<AdwStation>();

            ChoosenObs = new ObservableCollection<KregObservation>();

            KregObservationService = kregObservationServiceKregFiske;

            AdwStationServcie = adwStationServcie;

            AdwFangstomradeService = adwFangstomradeService;

            // Reads fiske.AdwArea directly, so the fiske must have an area before this view model
            // is built.
            FetchAndDisplayFangstomraden(fiske.AdwArea.AreaId);

            RefreshObservationList();



            // Nollställer sparat fångstområde om det inte tillhör fiskets area

            if (SavedFangstomrade != null)

            {

                if (SavedFangstomrade.AreaId != fiske.AdwArea.AreaId)

                    SavedFangstomrade = null;

            }



            if (SavedFangstomrade == null)

                return;

            // Sets the field rather than the property, since the setter would call the view, which
            // is not attached yet.
            selectedFangstomrade = SavedFangstomrade;

            RefreshStationList(selectedFangstomrade);

        }

        public void SetView(PlanObservationCanvas view)

        {

            planObservationCanavas = view;

            // Applies the button styles that the constructor skipped, since no view existed then.
            planObservationCanavas.SetAllStnButtonStyle(selectedFangstomrade != null);
            planObservationCanavas.DisableInfoButton();

        }



        public void SelectAllStations()

        {

            HandleCursor.SetBusyState();

            // Copied first because SaveStation removes each station from Stationer, and changing
            // the collection while enumerating it would throw.
            var stationList = Stationer.ToList();

            foreach (var station in stationList)

            {

                // Each save skips its own commit; one commit after the loop covers the whole
                // batch.
                SaveStation(station, false);

            }

            UnitOfWorkComplete();

        }



        public void RemoveAllStations()

        {

            // Requires SelectedFangstomrade to be non-null and removes only that catch area's
            // observations; ToList copies them because DeleteObservation removes from ChoosenObs.
            var observations = ChoosenObs.Where(o => o.AdwFangstomrade.FangomrId == SelectedFangstomrade.FangomrId).ToList();

            foreach (var observation in observations)

            {

                // DeleteObservation works on SelectedObservation, so each item is selected first,
                // which also toggles the info button through the setter.
                SelectedObservation = observation;

                DeleteObservation(false);

            }

            UnitOfWorkComplete();

        }



        public void DefineObservation()

        {

            var result = new DefineRedefineObservationOverlay(Fiske, null, selectedFangstomrade);

            result.ShowInTaskbar = false;

            result.ShowDialog();

            var observation = result.GetResult();

            // A null result means the overlay produced no observation, and nothing is added or
            // committed.
            if (observation == null)

                return;

            KregObservationService.AddObservation(observation);

            UnitOfWorkComplete();

        }



        public void DisplayObservationInfo()

        {

            var infoObs = new PlanObservationInfoOverlay(SelectedObservation) { ShowInTaskbar = false };

            infoObs.ShowDialog();

        }



        public void DeleteObservation(bool saveContext)

        {

            // Requires SelectedObservation to be non-null; its station, if any, is appended to the
            // end of Stationer rather than reinserted in StnNr order.
            if (SelectedObservation.StnId != null)

                Stationer.Add(AdwStationServcie.Get(SelectedObservation.StnId.Value));



            KregObservationService.Remove(SelectedObservation.Id);

            ChoosenObs.Remove(SelectedObservation);

            SelectedObservation = null;

            if (saveContext)

            {

                UnitOfWorkComplete();

            }

            planObservationCanavas.DisableInfoButton();

        }



        public void RefreshStationList(AdwFangstomrade fangstomrade)

        {

            // With no catch area the station list is simply emptied.
            if (fangstomrade == null)

            {

                Stationer.Clear();

                return;

            }

            var stationList = AdwStationServcie.GetAllFromFangstomrade(fangstomrade.FangomrId)

                .OrderBy(s => s.StnNr);

            Stationer.Clear();

            foreach (var adwStation in stationList)

            {

                if (!CheckIfStationIsChoosen(adwStation.StnId))

                    Stationer.Add(adwStation);

            }

        }



        public void RefreshObservationList()

        {

            // Example: observations in area B with Nr 2, area A with Nr 5 and area A with Nr 1
            // come out as A1, A5, B2.
            var observations = KregObservationService.GetAllFromFiske(Fiske.Id)

                .OrderBy(o => o.AdwFangstomrade.FangomrNamn)

                .ThenBy(o => o.Nr);

            ChoosenObs.Clear();

            foreach (var observation in observations)

            {

                ChoosenObs.Add(observation);

            }

        }



        public void SaveStation(AdwStation station, bool saveContext)

        {

            var choosenObs = KregObservationService.CreateObservationFromStation(station, Fiske);



            // Added and shown even when saveContext is false, which is how SelectAllStations
            // defers the commit to one call.
            KregObservationService.AddObservation(choosenObs);

            if (saveContext)

            {

                UnitOfWorkComplete();

            }

            // The new observation is appended to ChoosenObs rather than sorted into place.
            Stationer.Remove(station);

            ChoosenObs.Add(choosenObs);



        }



        private void FetchAndDisplayFangstomraden(int areaId)

        {

            // Adds to Fangstomraden without clearing it first, which fits its single call from the
            // constructor.
            var fangstomraden = AdwFangstomradeService.GetAllFromArea(areaId);

            foreach (var adwFangstomrade in fangstomraden)

            {

                Fangstomraden.Add(adwFangstomrade);

            }



        }

        private bool CheckIfStationIsChoosen(int stationId)

        {

            return ChoosenObs.Any(obs => obs.StnId == stationId);

        }



        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)

        {

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        }



    }

}
