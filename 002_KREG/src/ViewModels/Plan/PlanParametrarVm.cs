/*
 * View model for a fishing survey's planning parameters. It writes checkbox choices and catch-type
 * selections onto the held KregFiske, then calls the unit of work's Complete so each change is
 * persisted. InitFangsttypMultiSelect is called once per catch-type group and keeps every control
 * it gets, so that selecting the KategoriB catch type can reset all groups at once. Toggling
 * KategoriB switches Fiske.Undersokningstyp, restyles the Individ and Sammansatt banner buttons,
 * and reports the change through SelectedFangsttypChanged. CompleteInit ends the loading phase in
 * which recommended catch types are preselected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GPSPrivobex.Extensions;
using KREG.BusinessRules.Common;
using KREG.BusinessRules.Rules;
using KREG.Common.Enums;
using KREG.Common.EventArgs;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using KREG.View.Interface;
using KREG.View.Overlays;
using KREG.View.Plan;
using KREG.View.UserControls;
using PropertyChanged;
using KREG.ViewModels.Common;
using KREG.ViewModels.Plan.Interfaces;

namespace KREG.ViewModels.Plan
{
    [AddINotifyPropertyChangedInterface]
    public class PlanParametrarVm : IPlanParametrarVm
    {              
        KregFiske _fiske;
        private bool _fagelInventering;
        /// <summary>
        /// True only when the fiske had no catch types at construction. While true,
        /// InitFangsttypMultiSelect preselects recommended types instead of saved ones.
        /// CompleteInit clears it.
        /// </summary>
        private bool SelectRecommendedFangstyp;
        /// <summary>
        /// Holds unitOfWork.Complete so every edit is saved right after it is applied.
        /// </summary>
        private readonly Func<int> UnitOfWorkComplete;
        private readonly IAdwFangstypService AdwFangstypService;
        private readonly IKregIndividProvService KregIndividProvService;
        private readonly PlanFiskeBanner Homebanner;
        /// <summary>
        /// Every control passed to InitFangsttypMultiSelect, so a KategoriB toggle can clear or
        /// update all groups together.
        /// </summary>
        List<MultiSelectionControl> fangTypControls;        
        /// <summary>
        /// The view passes these strings to SaveCheckBoxes as the item key, and the switch matches
        /// on them.
        /// </summary>
        const string Sjukkontroll = "Sjukkontroll";
        const string Redskapsskada = "Redskapsskada";
        const string Storning = "Storning";
        const string UpprepadeProv = "UpprepadeProv";
        const string Substrat = "Substrat";
        const string Vegetation = "Vegetation";
        const string InsamlingsFiske = "Insamlingsfiske";
        const string FangstUtanVikt = "Fångstregistrering utan vikt";
        const string FangstViktGram = "Fångstvikter i gram";
        const string ExistsingIndividProvMessage = "Det finns planerade individprov för fisket. Dessa kommer att tas bort vid val av insamlingsfiske. " +
                                                   "Vill du fortsätta?";

        public KregFiske Fiske
        {
            get { return _fiske; }
            set
            {
                if (ReferenceEquals(_fiske, value)) return;
                _fiske = value;
            }
        }

        public event EventHandler<FangsttypEventsArgs> SelectedFangsttypChanged;
        
        /// <summary>
        /// Setting a new value also sets Fiske.Undersokningstyp (true gives KategoriB, false gives
        /// KategoriA) and restyles the banner buttons. Setting the value it already holds changes
        /// nothing.
        /// </summary>
        public bool FagelInventering
        {
            get => _fagelInventering;
            set
            {
                if (_fagelInventering == value)
                    return;

                _fagelInventering = value;
                Fiske.Undersokningstyp = value ? Undersokningstyp.KategoriB : Undersokningstyp.KategoriA;
                if (value)
                {
                    DisableControlsNotForFagelinventering();
                }
                else
                {
                    EnableControlsNotForFagelinventering();
                }
            }
        }

        /// <summary>
        /// The constructor reads Fiske.AdwFangsttyper, so a fiske is expected here despite the null
        /// default.
        /// </summary>
        public PlanParametrarVm(IUnitOfWork unitOfWork, IKregIndividProvService kregIndividProvService,
            IAdwFangstypService adwFangstypService, IBanner homeBanner, KregFiske fiske = null)
        {
            UnitOfWorkComplete = unitOfWork.Complete;
            AdwFangstypService = adwFangstypService;
            Fiske = fiske;
            KregIndividProvService = kregIndividProvService;
            Homebanner = homeBanner as PlanFiskeBanner;
            fangTypControls = new List<MultiSelectionControl>();
            SelectRecommendedFangstyp = Fiske.AdwFangsttyper.Count == 0;
        }

        /// <summary>
        /// Only the styles change. IsEnabled is left as it is, unlike EnableIndividMemu and
        /// DisableIndividMenu.
        /// </summary>
        private void EnableControlsNotForFagelinventering()
        {
            Homebanner.BtnIndivid.Style = Application.Current.TryFindResource("BannerButton") as Style;
            Homebanner.BtnSammansatt.Style =  Application.Current.TryFindResource("BannerButton") as Style;
        }

        private void DisableControlsNotForFagelinventering()
        {
            Homebanner.BtnIndivid.Style = Application.Current.TryFindResource("DisabledBannerButton") as Style;
            Homebanner.BtnSammansatt.Style = Application.Current.TryFindResource("DisabledBannerButton") as Style;
        }

        private void DisableIndividMenu()
        {
            Homebanner.BtnIndivid.IsEnabled = false;
            Homebanner.BtnIndivid.Style = Application.Current.TryFindResource("DisabledBannerButton") as Style;
        }

        private void EnableIndividMemu()
        {
            Homebanner.BtnIndivid.IsEnabled = true;
            Homebanner.BtnIndivid.Style = Application.Current.TryFindResource("BannerButton") as Style;
        }

        /// <summary>
        /// True only when the checkbox is being set and the fiske already has planned individprov.
        /// </summary>
        private bool IndividProvForFiskeExists(bool value)
        {
            return Fiske.KregIndividProver.Count > 0 && value;
        }

        /// <summary>
        /// Clearing the flag makes later InitFangsttypMultiSelect calls show saved selections. The
        /// event is raised with previous state false so listeners sync to the stored survey type.
        /// </summary>
        public void CompleteInit()
        {
            SelectRecommendedFangstyp = false;
            FagelInventering = Fiske?.Undersokningstyp == Undersokningstyp.KategoriB;
            OnFagelinventeringChangedEvent(new FangsttypEventsArgs(FagelInventering, FagelInventering, false));
        }

        /// <summary>
        /// Returns true if the business rule passes. Otherwise it asks the user and returns true
        /// only on an explicit yes; a dialog closed without an answer (null) gives false.
        /// </summary>
        public bool ValidateDefaultFangTyp()
        {
            ValidationResult result = BusinessRulesPlanParametrar.ValidateDefaultFangstTyper(Fiske);
            if (result.Succeeded)
                return true;

            bool? answer = new YesNoOverlay(result.Message + "\n\n Är du säker på att du vill fortsätta?", false) { ShowInTaskbar = false }.ShowDialog();
            return (answer.HasValue && answer.Value);
        }
                
        public void SaveCheckBoxes(string item, bool value)
        {
            // An item matching no case skips the switch, but the current state is still saved
            // below.
            switch (item)
            {
                case Sjukkontroll: Fiske.Sjukkontroll = value;
                    break;
                case Redskapsskada: Fiske.Redskapsskada = value;
                    break;
                case Storning: Fiske.Storning = value;
                    break;
                case UpprepadeProv: Fiske.UpprepadeProv = value;
                    break;
                case Substrat: Fiske.Substrat = value;
                    break;
                case Vegetation: Fiske.Vegetation = value;
                    break;
                case FangstUtanVikt: Fiske.FangstUtanVikt = value;
                    break;
                case FangstViktGram: Fiske.FangstviktIGram = value;
                    break;
                case InsamlingsFiske:
                    // Asks the user before planned individprov are deleted, because choosing
                    // InsamlingsFiske removes them.
                    if (IndividProvForFiskeExists(value))
                    {
                        YesNoOverlay answer = new YesNoOverlay(ExistsingIndividProvMessage, false) {ShowInTaskbar = false};
                        answer.ShowDialog();
                        // Only an explicit no cancels. It unchecks the box and returns without
                        // saving. A null DialogResult goes on to remove the individprov.
                        if (answer.DialogResult != null && !(bool) answer.DialogResult)
                        {
                            Fiske.InsamlingsFiske = false;
                            EnableIndividMemu();
                            return;
                        }

                        // Sets the busy cursor, disables the Individ menu, then removes every
                        // individprov of this fiske. The break skips the button toggle below.
                        HandleCursor.SetBusyState();
                        DisableIndividMenu();
                        KregIndividProvService.RemoveAllFromFiske(Fiske.Id);                        
                        break;
                    }
                    // With no individprov to remove, the Individ button follows the checkbox:
                    // checking disables it, unchecking enables it.
                    Homebanner.BtnIndivid.IsEnabled = !value;
                    if (Homebanner.BtnIndivid.IsEnabled)
                    {
                        EnableIndividMemu();
                    }
                    else
                    {
                        DisableIndividMenu();
                    }
                    break;
            }

            // Reached by every path except the cancelled InsamlingsFiske dialog.
            UnitOfWorkComplete();
        }

        public void InitFangsttypMultiSelect(MultiSelectionControl fangTypMultiSelect, FangsttypTyper fangsttypTypEnum)
        {
            fangTypControls.Add(fangTypMultiSelect);
            // Receives the group's full selection. It replaces only the catch types whose
            // FangsttypTypNr equals this group's type. Example: the group held A and B and the new
            // selection is B and C; the fiske then holds B and C for this group, and other groups
            // are unchanged.
            fangTypMultiSelect.UpdateAllElementsAfterSelection = (selectedFangsttyper) =>
            {
                // ToList copies the matches first, so removing from AdwFangsttyper does not
                // disturb the enumeration.
                foreach (var fangsttyp in Fiske.AdwFangsttyper.Where(f => f.FangsttypTypNr == (int) fangsttypTypEnum).ToList())
                {
                    Fiske.AdwFangsttyper.Remove(fangsttyp);
                }

                foreach (var fangsttyp in selectedFangsttyper)
                {
                    Fiske.AdwFangsttyper.Add((AdwFangstyp) fangsttyp);
                }
                UnitOfWorkComplete();
            };

            // Called for a single toggled entry; Added tells whether it was selected or
            // deselected.
            fangTypMultiSelect.UpdateSpecificElementAfterSelection =
                (selectedFangTyp, Added) =>
                {
                    // KategoriB is recognised by its display name, not by id.
                    bool fagelinventeringSelected = ((AdwFangstyp) selectedFangTyp).FangtypNamn == Undersokningstyp.KategoriB.GetDisplayName();
                    var lastStateWasFagelinventering = FagelInventering;
                    // Becomes true only when the KategoriB entry was added. Any other toggle, or
                    // removing KategoriB, sets it to false.
                    FagelInventering = fagelinventeringSelected && Added;
                    UnitOfWorkComplete();
                    if (fagelinventeringSelected)
                    {
                        // KategoriB excludes every other catch type. All types are cleared and
                        // every control is reset, keeping only the KategoriB entry when it was
                        // added.
                        Fiske.AdwFangsttyper.Clear();
                        foreach (var multiSelectionControl in fangTypControls)
                        {
                            var entry = Added ? ((AdwFangstyp) selectedFangTyp).FangtypNamn : null;
                            multiSelectionControl.ClearSelection(entry);
                        }

                        if(Added)
                            Fiske.AdwFangsttyper.Add((AdwFangstyp)selectedFangTyp);
                        
                        UnitOfWorkComplete();
                        OnFagelinventeringChangedEvent(new FangsttypEventsArgs(fagelinventeringSelected, Added, lastStateWasFagelinventering));
                        return;
                    }

                    // Toggling any other entry drops KategoriB from the fiske and from every
                    // control.
                    var fagelInvetering = Fiske.AdwFangsttyper.FirstOrDefault(
                        f => f.FangtypNamn == Undersokningstyp.KategoriB.GetDisplayName());
                    Fiske.AdwFangsttyper.Remove(fagelInvetering);
                    UnitOfWorkComplete();
                    foreach (var multiSelectionControl in fangTypControls)
                    {
                        multiSelectionControl.ClearEntryFromSelection(Undersokningstyp.KategoriB.GetDisplayName());
                    }
                    OnFagelinventeringChangedEvent(new FangsttypEventsArgs(fagelinventeringSelected, Added, lastStateWasFagelinventering));
                };
            // Each entry is (name, catch type, preselected). While SelectRecommendedFangstyp is
            // set, preselection comes from the rule's recommended types across all catch types.
            // Otherwise it comes from the fiske's saved types, matched by FangtypId.
            var regularFangsttyper = AdwFangstypService.GetAllByTypes(new List<FangsttypTyper>{fangsttypTypEnum});
            var recommendedFangsttyper = BusinessRulesPlanParametrar.GetRecommendedFangsttyper(Fiske, AdwFangstypService.GetAll());
            List<Tuple<string, object, bool>> source = new List<Tuple<string, object, bool>>();

            source.AddRange(SelectRecommendedFangstyp ? regularFangsttyper.Select(fangstyp => new Tuple<string, object, bool>(fangstyp.FangtypNamn, fangstyp, recommendedFangsttyper.Any(r => r.FangtypId == fangstyp.FangtypId)))
                : regularFangsttyper.Select(fangstyp => new Tuple<string, object, bool>(fangstyp.FangtypNamn, fangstyp, Fiske.AdwFangsttyper.Any(f => f.FangtypId == fangstyp.FangtypId))));
            
            fangTypMultiSelect.LoadSource(source);
        }
        
        /// <summary>
        /// Arguments are (toggled entry is KategoriB, added, previous FagelInventering), so
        /// handlers can tell a switch into KategoriB from a switch out of it.
        /// </summary>
        protected virtual void OnFagelinventeringChangedEvent(FangsttypEventsArgs e)
        {
            SelectedFangsttypChanged?.Invoke(this, e);
        }
    }
}
