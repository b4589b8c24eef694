/*
 * Code-behind for a WPF page where biological samples are registered, with a view model doing the
 * data work and this class wiring button clicks to it. The constructor binds MainGrid to the view
 * model, fills the status labels and sets which buttons are enabled. It reads the survey type
 * once, and HideShowControls uses it to choose between the species-list layout and the
 * bird-inventory layout. Click handlers take the clicked button's Tag or CommandParameter, set the
 * busy cursor and hand off to the view model. Some handlers refresh the status labels afterwards.
 */
using KREG.Common.Enums;
using KREG.Models;
using KREG.ViewModels.Common;
using KREG.ViewModels.Register.Interfaces;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace KREG.View.Register
{
    /// <summary>
    /// Interaction logic for RegisterBiologiskCanvas.xaml
    /// </summary>
    public partial class RegisterBiologiskCanvas : Page, Interface.ICanvas
    {
        /// <summary>
        /// Status texts put in the text blocks next to the by-catch and bird-inventory buttons when
        /// the check is true; otherwise those text blocks are cleared.
        /// </summary>
        private const string BifangstFinns = "Bifångst finns";
        private const string InventeringsDataFinns = "Inventerade fåglar finns";

        readonly IRegisterBiologiskVm RegisterBiologiskVm;
        /// <summary>
        /// Captured once in the constructor, so later changes in the view model do not change the
        /// layout or what the by-catch handlers pass on.
        /// </summary>
        readonly Undersokningstyp Undersokningstyp;
        public RegisterBiologiskCanvas(IRegisterBiologiskVm registerBiologiskVm)
        {
            // InitializeComponent must run first, because every later step reads or writes named
            // XAML controls.
            InitializeComponent();

            this.RegisterBiologiskVm = registerBiologiskVm;

            MainGrid.DataContext = RegisterBiologiskVm;

            SetStatusForRedskapDetaljButton();
            SetStatusForBiFångstButton();
            SetStatusForFagelinventeringButton();

            // Must be read before HideShowControls, which branches on this field.
            Undersokningstyp = RegisterBiologiskVm.GetUndersokningstyp();

            // Both buttons start disabled until the view model reports a selected observation;
            // BtnObservation_OnClick enables them afterwards.
            BtnBiFångst.IsEnabled = registerBiologiskVm.IsObsSelected();
            BtnFagelinventering.IsEnabled = registerBiologiskVm.IsObsSelected();

            HideShowControls();
        }

        /// <summary>
        /// Implements ICanvas and returns true without any checks.
        /// </summary>
        public bool CloseRoutine()
        {
            return true;
        }

        private void SetStatusForRedskapDetaljButton()
        {
            BtnRedskapsdetalj.IsEnabled = RegisterBiologiskVm.GetStatusForRedskapDetaljButton();
        }

        private void SetStatusForBiFångstButton()
        {
            // The label is empty when the view model reports no by-catch, so the text shows only
            // when data exists.
            TxtbifangstStatus.Text = RegisterBiologiskVm.CheckIfBifangstExists() ? BifangstFinns : string.Empty;
        }

        private void SetStatusForFagelinventeringButton()
        {
            TxtbifagelinventeringStatus.Text = RegisterBiologiskVm.CheckIfBifangstExists() ? InventeringsDataFinns : string.Empty;
        }

        private void Btn_Art_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            if (btn == null)
            {
                return;
            }

            HandleCursor.SetBusyState();

            // The species comes from the button's CommandParameter; any other parameter type
            // reaches the view model as null.
            RegisterBiologiskVm.AddSelectedArtToBioProvList(btn.CommandParameter as AdwArtbestamning);
        }

        private void Btn_Artlista_Click(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            RegisterBiologiskVm.ShowAllArts();
        }

        private void Btn_Bifångst_Click(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button))
            {
                return;
            }

            HandleCursor.SetBusyState();
            RegisterBiologiskVm.ShowAllBifångstList(Undersokningstyp);
            // Refreshed after the list has been shown, so the label reflects whatever was added or
            // removed there.
            SetStatusForBiFångstButton();
        }

        private void BtnFagelinventering_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button))
            {
                return;
            }

            HandleCursor.SetBusyState();
            // Uses the same view-model call as the by-catch button, passing the captured survey
            // type.
            RegisterBiologiskVm.ShowAllBifångstList(Undersokningstyp);
            SetStatusForFagelinventeringButton();
        }
       /// <summary>
       /// Marks the wheel event handled and raises a copy (same device, timestamp and delta) on the
       /// sender's parent. Scrolling over this control then moves the enclosing scroller instead.
       /// The sender must be a Control. If its Parent is not a UIElement, the event is simply
       /// swallowed.
       /// </summary>
       private void Mouse_previewMouseWheel(object sender, MouseWheelEventArgs e)
       {
           if (!e.Handled)
           {
               e.Handled = true;
               var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
               {
                   RoutedEvent = MouseWheelEvent,
                   Source = sender,
               };
               var parent = ((Control)sender).Parent as UIElement;
               parent?.RaiseEvent(eventArg);
           }
       }
       
        private void BtnObservation_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            RegisterBiologiskVm.ShowSelectedObservations();

            // Enabled without checking the view model, on the basis that an observation choice has
            // just been made.
            BtnBiFångst.IsEnabled = true;
            BtnFagelinventering.IsEnabled = true;

            SetStatusForBiFångstButton();
            SetStatusForFagelinventeringButton();
        }

        private void BtnRedskapsdetalj_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            RegisterBiologiskVm.SetDetaljnivåForRedskap();
        }

        private void BtnFangsttyp_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            RegisterBiologiskVm.SetFangsttyp();
        }

        private void BtnSelectArt_OnClick(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            if (btn == null)
            {
                return;
            }

            // Both this handler and BtnEdit_OnClick read the sample from the button's Tag. They
            // ignore the click when the Tag is not a KregBiologisktProv.
            var bioProv = btn.Tag as KregBiologisktProv;
            if (bioProv == null)
            {
                return;
            }

            HandleCursor.SetBusyState();
            RegisterBiologiskVm.SwitchToLängdklasser(bioProv);
        }

        private void BtnEdit_OnClick(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            if (btn == null)
            {
                return;
            }

            var bioProv = btn.Tag as KregBiologisktProv;
            if (bioProv == null)
            {
                return;
            }

            HandleCursor.SetBusyState();
            RegisterBiologiskVm.EditBioProv(bioProv);
        }

        private void BtnValjArtlista_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            RegisterBiologiskVm.ShowAvaliableArtlistsForAreas();
        }

        /// <summary>
        /// Toggles between the frequent-species panels and the frequency list. The label names the
        /// view the next click returns to. Trim lets the padded " Fast artlist " match. Example:
        /// the label is " Frekvenslista ", and its trimmed text differs from "Fast artlist". The
        /// frequency list is then shown, and the label becomes " Fast artlist ".
        /// </summary>
        private void Btn_Frekvenslista_Click(object sender, RoutedEventArgs e)
        {
            if (TextFrekvaneslista.Text.Trim() != "Fast artlist")
            {
                TextFrekvaneslista.Text = " Fast artlist ";
                FrekventaArter.Visibility = Visibility.Hidden;
                ScrollViewerArter.Visibility = Visibility.Hidden;
                FrekvenslistaArter.Visibility = Visibility.Visible;
            }
            else
            {
                TextFrekvaneslista.Text = " Frekvenslista ";
                FrekventaArter.Visibility = Visibility.Visible;
                ScrollViewerArter.Visibility = Visibility.Visible;
                FrekvenslistaArter.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Runs once from the constructor. Inventering hides the species lists, header and most
        /// buttons and shows only the bird-inventory button. Any other type does the reverse.
        /// </summary>
        private void HideShowControls()
        {
            if (Undersokningstyp == Undersokningstyp.Inventering)
            {
                FrekventaArter.Visibility = Visibility.Hidden;
                FrekvenslistaArter.Visibility = Visibility.Hidden;
                ScrollViewerArter.Visibility = Visibility.Hidden;
                ScrollViewerChoosenArts.Visibility = Visibility.Hidden;
                BtnArtlista.Visibility = Visibility.Hidden;

                BtnBiFångst.Visibility = Visibility.Hidden;
                BtnArtlista.Visibility = Visibility.Hidden;
                BtnFangsttyp.Visibility = Visibility.Hidden;
                BtnValjArtlista.Visibility = Visibility.Hidden;
                BtnFangsttyp.Visibility = Visibility.Hidden;
                BtnRedskapsdetalj.Visibility = Visibility.Hidden;
                BtnFrekvenslista.Visibility = Visibility.Hidden;
                BrdHeader.Visibility = Visibility.Hidden;
                TxtHeader.Visibility = Visibility.Hidden;
                BtnFagelinventering.Visibility = Visibility.Visible;
            }
            else
            {
                FrekventaArter.Visibility = Visibility.Visible;
                ScrollViewerArter.Visibility = Visibility.Visible;
                ScrollViewerChoosenArts.Visibility = Visibility.Visible;
                BtnArtlista.Visibility = Visibility.Visible;
                // In the non-inventory layout, the by-catch button is visible only when the view
                // model reports planned by-catch.
                BtnBiFångst.Visibility = RegisterBiologiskVm.AnyPlanneradBifangst() ? Visibility.Visible : Visibility.Hidden;
                BtnArtlista.Visibility = Visibility.Visible;
                BtnFangsttyp.Visibility = Visibility.Visible;
                BtnValjArtlista.Visibility = Visibility.Visible;
                BtnFrekvenslista.Visibility = Visibility.Visible;
                BtnFangsttyp.Visibility = Visibility.Visible;
                BtnRedskapsdetalj.Visibility = Visibility.Visible;
                BrdHeader.Visibility = Visibility.Visible;
                TxtHeader.Visibility = Visibility.Visible;
                // FrekvenslistaArter is not set in this branch, so from here on only
                // Btn_Frekvenslista_Click changes its visibility.
                BtnFagelinventering.Visibility = Visibility.Hidden;
            }
        }
    }
}
