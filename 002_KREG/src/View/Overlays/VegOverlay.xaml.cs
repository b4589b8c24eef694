/*
 * Runs a modal dialog for editing the vegetation occurrences of one KregOmgivningsData. The user
 * adds an occurrence by picking a species from the top-species buttons, the complete species list
 * or the most-frequent list. For each new occurrence the dialog then asks for a coverage
 * percentage and a coverage type, and rejects duplicates. Existing rows can have their species,
 * coverage or type changed, or be deleted. Every change is written to the data object, to the
 * bound OmgivningsVegetationer collection and, through App.UnitOfWork.Complete(), to storage, so
 * the three stay in step. The services are resolved from App.Contanier before any data is loaded.
 */
namespace KREG.View.Overlays
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using BusinessRules.Common;
    using BusinessRules.Rules;
    using KREG.Common.Enums;
    using KREG.Common.Extensions;
    using Models;
    using PropertyChanged;
    using Services.Interfaces;
    using ViewModels.AdwParameterButtons;
    using MouseEventArgs = System.Windows.Input.MouseEventArgs;
    using MouseEventHandler = System.Windows.Input.MouseEventHandler;
    using MouseWheelEventArgs = System.Windows.Input.MouseWheelEventArgs;
    using MouseWheelEventHandler = System.Windows.Input.MouseWheelEventHandler;
    using UserControl = System.Windows.Controls.UserControl;
    using ValidationResult = KREG.BusinessRules.Common.ValidationResult;

    [SuppressMessage("ReSharper", "SuspiciousTypeConversion.Global")]
    [SuppressMessage("ReSharper", "ExceptionNotDocumented")]
    [SuppressMessage("ReSharper", "SuspiciousTypeConversion.Global")]
    [SuppressMessage("ReSharper", "ExceptionNotDocumented")]
    [AddINotifyPropertyChangedInterface]
    public partial class VegOverlay
    {
        private IAdwVegetationArtService AdwVegetationArtService;
        private IAdwVegetationTackningTypService AdwVegetationTackningTypSerivce;
        private IKregMostFrequentVegArtsService KregMostFrequentVegArtsService;
        private IKregOmgivningsVegetationService KregOmgivningsVegetationService;
        private IAdwVegetationArtlistaOmradeService AdwVegetationArtlistaOmradeService;

        /// <summary>
        /// True while the frequency grid is shown instead of the top-species button grid; toggled
        /// only by FrekvensLista_Click.
        /// </summary>
        private bool freqButtonMode;
        private const string FrekListaStr = "Frekvenslista";
        private const string FastListaStr = "Fast artlista";
        
        /// <summary>
        /// How many most-frequent species are fetched: 3 in button mode, 20 in frequency-list mode.
        /// </summary>
        private int NoOfArtsToDisplay = 3;
        private const string VegTackningtypStr = "Täckningstyp";
        private KregOmgivningsData OmgivningsData;
        #region public properties
        public ObservableCollection<KregOmgivningsVegetation> OmgivningsVegetationer { get; set; }
        public ObservableCollection<AdwVegetationArt> Vegetationsarter { get; set; }
        public ObservableCollection<AdwVegetationArt> TopVegArter { get; set; }
        public ObservableCollection<AdwVegetationArt> MostFrequentVegArts { get; set; }
        public AdwVegetationslistaOmrade SelectedVegetationslistaOmrade { get; set; }
        #endregion

        #region constructor / window init
        /// <summary>
        /// Dialog owned by the main window, which is shaded while the dialog is loaded and unshaded
        /// when it closes.
        /// </summary>
        public VegOverlay(KregOmgivningsData omgivningsData)
        {
            InitializeComponent();
            OmgivningsData = omgivningsData;

            Owner = App.MainWindow;
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // The dialog binds to itself; the PropertyChanged weaver attribute on the class makes
            // the collection properties raise change notifications when InitData assigns them
            // after this point.
            DataContext = this;
            // Services must be resolved before InitData, which reads species through
            // AdwVegetationArtService and the frequency list through
            // KregMostFrequentVegArtsService.
            InitServices();
            InitData();
        }
        #endregion

        #region Delegate calls
        /// <summary>
        /// Refills MostFrequentVegArts in place rather than replacing it, so bindings to the
        /// existing collection see the new items.
        /// </summary>
        public void RefreshMostSelectedArtsList()
        {

            var mostFrequentVegArts = KregMostFrequentVegArtsService.GetMostFrequentVegArts(NoOfArtsToDisplay);

            MostFrequentVegArts.Clear();
            foreach (AdwVegetationArt vegArt in mostFrequentVegArts)
            {
                MostFrequentVegArts.Add(vegArt);
            }
        }
        #endregion

        #region Button Event-handlers

        #region TopVegArtButtons
        /// <summary>
        /// Each top-species button carries its zero-based position in TopVegArter as a string Tag,
        /// e.g. "2" selects the third entry.
        /// </summary>
        private void Artbtn_Click(object sender, RoutedEventArgs e)
        {
            if (sender == null) return;
            
            var b = sender as Button;
            List<AdwVegetationArt> TopList = TopVegArter.ToList();
            int nr = int.Parse((string)b.Tag);
            // A position past the end of the list is ignored: Tag "2" with only two species gives
            // 2 < 3 and returns without adding anything.
            if (TopList.Count < nr + 1) return;

            CreateNewOmgivningsVegetation(TopList[nr]);
        }
        #endregion TopVegArtButtons

        /// <summary>
        /// Lets the user choose an area species list and replaces the top-species buttons with that
        /// list's species.
        /// </summary>
        private void Omraden_Click(object sender, RoutedEventArgs e)
        {
            SelectedVegetationslistaOmrade = AdwVegetationArtlistaForOmradeParameter.SelectVegetationslistaOmrade(SelectedVegetationslistaOmrade);

            // On cancel the property is left null but TopVegArter keeps its previous contents.
            if (SelectedVegetationslistaOmrade == null) return;

            TopVegArter.Clear();
            // The area list is ordered by its ListNr so the buttons follow the list's own
            // numbering, not alphabetical order.
            foreach (AdwVegetationArt laxx in SelectedVegetationslistaOmrade.AdwVegetaionArtLista.OrderBy(x => x.ListNr).Select(x => x.AdwVegetationArt))
            {
                TopVegArter.Add(laxx);
            }
        }

        private void KomplettArtlista_Click(object sender, RoutedEventArgs e)
        {
            var vegArt = SelectVegArtFromKomplett();
            if (vegArt == null) return;
            CreateNewOmgivningsVegetation(vegArt);
        }

        /// <summary>
        /// Toggles between the button grid with 3 frequent species and the frequency grid with 20;
        /// the button text always names the mode a click would switch to.
        /// </summary>
        private void FrekvensLista_Click(object sender, RoutedEventArgs e)
        {
            if (!freqButtonMode)
            {
                freqButtonMode = true;
                FrekListaBtnName.Text = FastListaStr;
                ButtonGrid.Visibility = Visibility.Hidden;
                FreqGrid.Visibility = Visibility.Visible;
                NoOfArtsToDisplay = 20;
            }
            else
            {
                freqButtonMode = false;
                FrekListaBtnName.Text = FrekListaStr;
                ButtonGrid.Visibility = Visibility.Visible;
                FreqGrid.Visibility = Visibility.Hidden;
                NoOfArtsToDisplay = 3;
            }
            RefreshMostSelectedArtsList();
        }

        private void MestFrekventa_Click(object sender, RoutedEventArgs e)
        {
            Button b = sender as Button;
            if (b == null) return;
            
            // The frequency-list buttons carry their species in CommandParameter rather than in
            // Tag.
            var adwVeg = b.CommandParameter as AdwVegetationArt;
            CreateNewOmgivningsVegetation(adwVeg);
        }
        #endregion

        #region Vegetationsforekomst list event handlers
        /// <summary>
        /// Deleting removes the occurrence from the data object, from the displayed list and from
        /// storage by Id before committing, so no copy is left behind.
        /// </summary>
        private void BtnForekomst_Delete_Click(object sender, RoutedEventArgs e)
        {
            Button b = sender as Button;
            if (b == null) return;

            var omVeg = b.Tag as KregOmgivningsVegetation;
            if (omVeg == null) return;

            OmgivningsData.KregOmgivningsVegetation.Remove(omVeg);
            OmgivningsVegetationer.Remove(omVeg);
            KregOmgivningsVegetationService.Remove(omVeg.Id);
            App.UnitOfWork.Complete();
        }

        /// <summary>
        /// Reopens the complete species list preselected with the row's current species; a
        /// cancelled choice leaves the row unchanged.
        /// </summary>
        private void BtnForekomst_Art_Click(object sender, RoutedEventArgs e)
        {
            Button b = sender as Button;
            if (b == null) return;

            var omVeg = b.Tag as KregOmgivningsVegetation;
            if (omVeg == null) return;

            var newAdwVegArt = SelectVegArtFromKomplett(omVeg);
            if (newAdwVegArt == null) return;

            omVeg.AdwVegetationArt = newAdwVegArt;

            App.UnitOfWork.Complete();
        }

        /// <summary>
        /// The chosen coverage comes back as text and is parsed to an int; null means the input was
        /// cancelled.
        /// </summary>
        private void BtnForekomst_TackningsGrad_Click(object sender, RoutedEventArgs e)
        {
            Button b = sender as Button;
            if (b == null) return;

            var omVeg = b.Tag as KregOmgivningsVegetation;
            if (omVeg == null) return;

            string TackningsgradStr = SelectTackningsgrad(omVeg);
            if (TackningsgradStr == null) return;
            omVeg.Tackningsgrad = int.Parse(TackningsgradStr);

            App.UnitOfWork.Complete();
        }

        private void BtnForekomst_VegTackningTyp_Click(object sender, RoutedEventArgs e)
        {
            Button b = sender as Button;
            if (b == null) return;

            var omVeg = b.Tag as KregOmgivningsVegetation;
            if (omVeg == null) return;

            var adwTackningsTyp = SelectVegTackningTyp(omVeg);
            if (adwTackningsTyp == null) return;
            omVeg.AdwVegetationTackningTyp = adwTackningsTyp;

            App.UnitOfWork.Complete();
        }
        #endregion

        #region ListView Event-handlers
        /// <summary>
        /// Marks the list view's wheel event handled and re-raises it as an ordinary MouseWheel
        /// event on the parent element, so the wheel scrolls the surrounding content instead of
        /// being consumed by the list.
        /// </summary>
        private void Mouse_previewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Returning on an already handled event stops the same wheel turn from being forwarded
            // more than once.
            if (e.Handled)
                return;

            e.Handled = true;

            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = UIElement.MouseWheelEvent,
                Source = sender
            };
            (((Control)sender).Parent as UIElement)?.RaiseEvent(eventArg);
        }
        #endregion

        #region private functions
        /// <summary>
        /// Changes are already committed as they are made, so saving only closes the dialog.
        /// </summary>
        private void Spara_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds a new occurrence step by step: coverage percentage, then coverage type, then a
        /// duplicate check; cancelling either prompt or failing the check discards it without
        /// saving.
        /// </summary>
        private void CreateNewOmgivningsVegetation(AdwVegetationArt vegArt)
        {
            var omgVeg = new KregOmgivningsVegetation
            {
                AdwVegetationArt = vegArt
            };

            var tackningsGradStr = SelectTackningsgrad(omgVeg);
            if (string.IsNullOrEmpty(tackningsGradStr)) return;
            omgVeg.Tackningsgrad = int.Parse(tackningsGradStr);

            var tackningsTyp = SelectVegTackningTyp();
            if (tackningsTyp == null) return;
            omgVeg.AdwVegetationTackningTyp = tackningsTyp;

            // The business rule compares the new species and type against the occurrences already
            // on OmgivningsData; on failure its message is shown as a warning and nothing is
            // added.
            var dublettCheck = BussinesRulesRegisterOmgivning.CheckForDuplicateArtAndTyp(OmgivningsData, omgVeg);
            if(!dublettCheck.Succeeded)
            {
                var overlay = new MessageOverlay(dublettCheck.Message,MessageSeverity.Warning)
                {
                    ShowInTaskbar = false
                };
                overlay.ShowDialog();
                return;
            }

            OmgivningsData.KregOmgivningsVegetation.Add(omgVeg);
            OmgivningsVegetationer.Add(omgVeg);
            // Records the species use so it can count toward the most-frequent list.
            KregMostFrequentVegArtsService.AddVegArt(vegArt);
            
            App.UnitOfWork.Complete();

            // In frequency-list mode the displayed frequent list is not refreshed after an add; in
            // button mode it is.
            if(!freqButtonMode)
                RefreshMostSelectedArtsList();
            // Re-sorts the occurrence list so the new row lands in order instead of at the end.
            RefreshVegForekomstList();
        }

        //Open overlay to select vegetation art.
        // When omVeg is set - open preselected with omVeg.
        private AdwVegetationArt SelectVegArtFromKomplett(KregOmgivningsVegetation omVeg = null)
        {
            // Offers every species sorted by Swedish name, with the Latin name as the second
            // column and the species object itself returned as Item3.
            var data = new ChoiceOverlayData(
                "Komplett artlista",
                Vegetationsarter.OrderBy(v => v.Namn).Select(t => new Tuple<string, string, object>(t.Namn, t.NamnLatin, t)).ToList(),
                omVeg == null ? null : new Tuple<string, string, object>(omVeg.AdwVegetationArt.Namn, omVeg.AdwVegetationArt.NamnLatin, omVeg.AdwVegetationArt),
                false);
            var overlay = new ChoiceOverlay(data, ColorCoding.Firebrick) { ShowInTaskbar = false };
            overlay.ShowDialog();
            // Returns null when the dialog gives no result or the chosen item is not a species.
            return overlay.GetResult()?.Item3 as AdwVegetationArt;
        }
        //Open overlay to select vegetation type.
        // When omVeg is set - open preselected with omVeg.
        private AdwVegetationTackningTyp SelectVegTackningTyp(KregOmgivningsVegetation omVeg = null)
        {
            string listname = VegTackningtypStr;
            // The types come straight from the service on each call, in the order it returns them;
            // the second column is left empty.
            var typer = AdwVegetationTackningTypSerivce.GetAll();
            var data = new ChoiceOverlayData(
                listname,
                typer.Select(t => new Tuple<string, string, object>(t.Namn, string.Empty, t)).ToList(),
                omVeg == null ? null : new Tuple<string, string, object>(omVeg.AdwVegetationTackningTyp.Namn, string.Empty, omVeg.AdwVegetationTackningTyp),
                false);

            var overlay = new ChoiceOverlay(data, ColorCoding.Firebrick) { ShowInTaskbar = false };
            overlay.ShowDialog();
            return overlay.GetResult()?.Item3 as AdwVegetationTackningTyp;
        }

        //Open overlay to select tackningsgrad
        // When omVeg is set - open preselected with omVeg.
        private string SelectTackningsgrad(KregOmgivningsVegetation omVeg = null)
        {
            // Although omVeg defaults to null, the prompt text reads the species name from it, so
            // every caller must pass an occurrence whose species is set.
            var adwVeg = omVeg?.AdwVegetationArt;
            var currTackningsGrad = omVeg?.Tackningsgrad.ToString();
            var tackningsGradText = $"{adwVeg.Namn}, {ChoiceOverlayNames.Tackningsgrad.GetDisplayName()}";
            var tackningsGradValueList = CreateTackningsGradValueList();
            // The input accepts only values that ValidateTackningsGradInput lets through (1 to
            // 100) and offers the preset values 1, 10, 20 … 100.
            var inputOverlay = new NumericInputWithPreDefOverlay(currTackningsGrad, tackningsGradText, "%", 0, 10, ValidateTackningsGradInput, false, externalDevices: ExternalDevices.None, preDefValues: tackningsGradValueList) { ShowInTaskbar = false };
            inputOverlay.ShowDialog();
            return inputOverlay.GetResult();
        }


        /// <summary>
        /// Sorts by species name, then coverage descending, then type id, e.g. two "Ek" rows at 40%
        /// and 10% come before "Gran". This differs from InitData's initial order (type, coverage,
        /// name).
        /// </summary>
        private void RefreshVegForekomstList()
        {
            if (OmgivningsVegetationer == null) return;
            var updatesOmgivningsVeg = OmgivningsVegetationer
                .OrderBy(a => a.AdwVegetationArt.Namn)
                .ThenByDescending(b => b.Tackningsgrad)
                .ThenBy(c=>c.VegTackningTypId)
                .ToList();

            // The collection is cleared and refilled rather than replaced, so the bound list view
            // keeps the same instance.
            OmgivningsVegetationer.Clear();
            updatesOmgivningsVeg.ForEach(t => OmgivningsVegetationer.Add(t));
        }
        #endregion

        #region init
        private void InitServices()
        {
            AdwVegetationArtService = App.Contanier.GetInstance<IAdwVegetationArtService>();
            AdwVegetationTackningTypSerivce = App.Contanier.GetInstance<IAdwVegetationTackningTypService>();
            KregMostFrequentVegArtsService = App.Contanier.GetInstance<IKregMostFrequentVegArtsService>();
            KregOmgivningsVegetationService = App.Contanier.GetInstance<IKregOmgivningsVegetationService>();
            AdwVegetationArtlistaOmradeService = App.Contanier.GetInstance<IAdwVegetationArtlistaOmradeService>();
        }

        private void InitData()
        {
            // Starts in button mode, so the button text offers the frequency list.
            freqButtonMode = false;
            FrekListaBtnName.Text = FrekListaStr;

            OmgivningsVegetationer = new ObservableCollection<KregOmgivningsVegetation>();
            // Initial order groups occurrences by coverage type id, then by coverage descending,
            // then by species name.
            foreach (var omvegs in OmgivningsData.KregOmgivningsVegetation
                .OrderBy(a => a.AdwVegetationTackningTyp.Id)
                .ThenByDescending(b => b.Tackningsgrad)
                .ThenBy(c => c.AdwVegetationArt.Namn).ToList())
            {
                OmgivningsVegetationer.Add(omvegs);
            }
            
            Vegetationsarter = new ObservableCollection<AdwVegetationArt>();
            TopVegArter = new ObservableCollection<AdwVegetationArt>();

            // The species with Id -1 is excluded from both lists. Both start with all species
            // alphabetically, and TopVegArter is replaced only when an area list is chosen.
            foreach (var art in AdwVegetationArtService.GetAll().Where(x=>x.Id != -1).OrderBy(x => x.Namn))
            {
                Vegetationsarter.Add(art);
                TopVegArter.Add(art);
            }
            
            // Created before the refresh, which clears and fills this collection.
            MostFrequentVegArts = new ObservableCollection<AdwVegetationArt>();
            RefreshMostSelectedArtsList();

        }
        #endregion

        #region private static functions
        /// <summary>
        /// Builds the eleven preset coverage values: 1 followed by 10, 20 … 100.
        /// </summary>
        private static List<decimal> CreateTackningsGradValueList()
        {
            var valueList = new List<decimal>{1 };
            for (int i = 10; i < 101; i += 10)
            {
                valueList.Add(i);
            }
            return valueList;
        }
        /// <summary>
        /// Accepts values from 1 to 100 inclusive: 0.5 fails the minimum check, 101 fails the
        /// maximum check, while 1 and 100 pass.
        /// </summary>
        private static ValidationResult ValidateTackningsGradInput(decimal value)
        {
            var result = new ValidationResult
            {
                Succeeded = true
            };

            if (value < 1)
            {
                result.Succeeded = false;
                result.Title = "Error";
                result.Message = "Täckningsgraden måste vara minst 1%";
                result.ValidationSeverity = ValidationSeverity.Error;
            }
            else if (value > 100)
            {
                result.Succeeded = false;
                result.Title = "Error";
                result.Message = "Täckningsgraden får inte överstiga 100%";
                result.ValidationSeverity = ValidationSeverity.Error;
            }
            return result;

        }
        #endregion
    }
}
