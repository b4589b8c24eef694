/*
 * Lists every KregIndividProv of one fiske in a multi-selection control. Each selection change is
 * written straight back to that entity's IndividInsamling flag and committed through the unit of
 * work, so closing the window needs no separate save. The window is owned by the main window,
 * centered over it, and shades it while open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PropertyChanged;

namespace KREG.View.Overlays
{
    using KREG.Common;
    using KREG.Models;
    using KREG.Services.Interfaces;

    /// <summary>
    /// Interaction logic for IndividInsamlingOverlay.xaml
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class IndividInsamlingOverlay : Window
    {
        private readonly int FiskeId;
        private string overlayTitel;
        private readonly IKregIndividProvService KregIndividProvService;
        private readonly List<KregIndividProv> IndividProver;

        /// <summary>
        /// The setter returns early on an unchanged value, so the field is assigned only on a real
        /// change.
        /// </summary>
        public string OverlayTitle { 
            get => overlayTitel;
            set {
                if (string.Equals(overlayTitel, value))
                    return;
                overlayTitel = value;
            }
        }

        public IndividInsamlingOverlay(int fiskeId)
        {
            // Owner must be set before the window is shown for CenterOwner to work. The ShadeOn
            // and ShadeOff handlers are paired on Loaded and Closed.
            Owner = App.MainWindow;
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            OverlayTitle = "Markera individinsamling istället för individprov";
            FiskeId = fiskeId;
            InitializeComponent();
            KregIndividProvService = App.Contanier.GetInstance<IKregIndividProvService>();
            // The callback is assigned before LoadIndividProver runs, so the control already has
            // it when items are loaded.
            MultiSelectionControl.UpdateSpecificElementAfterSelection = UpdateIndprovAfterSelection;
            // A list snapshot of the fiske's samples. Its entities are the ones the callback later
            // changes.
            IndividProver = KregIndividProvService.GetAllIndividProverForFiske(FiskeId).ToList();
            LoadIndividProver();
            WindowStyle = WindowStyle.None;

        }

        /// <summary>
        /// The item arrives as object because the control hands back the Item2 value given to
        /// LoadSource. Each toggle commits immediately.
        /// </summary>
        private void UpdateIndprovAfterSelection(object indProv, bool selected)
        {
            ((KregIndividProv)indProv).IndividInsamling = selected;
            App.UnitOfWork.Complete();
        }

        private void LoadIndividProver()
        {
            // Each tuple is the label "Artbest: Metod" (for example "A: B"), the entity itself,
            // and its current IndividInsamling flag as the initial selection.
            var source = IndividProver.Select(prov => new Tuple<string, object,bool>(prov.AdwArtbestamning.ArtbestNamn+": "+prov.AdwMetodind.MetodNamn, prov,prov.IndividInsamling)).ToList();
            MultiSelectionControl.LoadSource(source);
        }

        private void BtnTillbaka_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
