/*
 * Code-behind for a WPF page that edits plan parameters through an IPlanParametrarVm, which also
 * serves as the data context of MainGrid. The constructor hands three multi-select controls to the
 * view model, each tagged with its FangsttypTyper category, then subscribes to its
 * SelectedFangsttypChanged event before calling CompleteInit. That event drives the checkbox
 * state: the Fagelinventering case locks most checkboxes, and leaving it resets them all. Each
 * checkbox change is passed to the view model, keyed by the control's Tag.
 */
using KREG.Common.Enums;
using KREG.ViewModels.Plan.Interfaces;
using System.Windows.Controls;
using KREG.View.UserControls;

namespace KREG.View.Plan
{
    /// <summary>
    /// Interaction logic for PlanParametrarCanavas.xaml
    /// </summary>
    public partial class PlanParametrarCanavas : Page, KREG.View.Interface.ICanvas
    {
        public KREG.View.Interface.IBanner HomeBanner { get; set; }
        private readonly IPlanParametrarVm PlanParametrarVm;

        public PlanParametrarCanavas(KREG.View.Interface.IBanner homeBanner, IPlanParametrarVm planParametrarVm)
        {
            InitializeComponent();
            HomeBanner      = homeBanner;
            PlanParametrarVm = planParametrarVm;
            MainGrid.DataContext = planParametrarVm;

            // Each call pairs one multi-select control with its catch-type category: Provfiske,
            // Bifangst and Skador.
            PlanParametrarVm.InitFangsttypMultiSelect(FangTypMultiSelectProvtagning, FangsttypTyper.Provfiske);
            PlanParametrarVm.InitFangsttypMultiSelect(FangTypMultiSelectBifangst, FangsttypTyper.Bifangst);
            PlanParametrarVm.InitFangsttypMultiSelect(FangTypMultiSelectSkador, FangsttypTyper.Skador);
            // Because the handler is attached before CompleteInit, any SelectedFangsttypChanged
            // that CompleteInit raises already reaches it.
            PlanParametrarVm.SelectedFangsttypChanged += new System.EventHandler<KREG.Common.EventArgs.FangsttypEventsArgs>(SelectedFangstyperChanged);
            PlanParametrarVm.CompleteInit();
        }

        public bool CloseRoutine()
        {
            // The page's close check is simply the view model's ValidateDefaultFangTyp result.
            return PlanParametrarVm.ValidateDefaultFangTyp();
        }

        private void SelectedFangstyperChanged(object sender, KREG.Common.EventArgs.FangsttypEventsArgs e)
        {
            // The branches are checked in order, and only the first match runs; if no branch
            // matches, the checkboxes are left unchanged.
            if (e.FagelinventeringSelected && e.FagelinventeringAdded)
            {
                InitCheckboxesForFagelinventering();
            }
            else if (e.FagelinventeringSelected == true && e.FagelinventeringAdded == false)
            {
                //Tar bort fågelinventering från urvalet
                ClearAllCheckboxes();
            }
            else if (e.LastStateWasFagelinventering == true)
            {
                //Det har varit fågelinv men nu är det inte det längre. Rensa alla checkbox			
                ClearAllCheckboxes();
            }
        }

        private void CheckBoxes_ValueChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            var chk = sender as CheckBox;
            if (chk == null) return;

            // Tag.ToString() is the key saved in the view model, and an indeterminate (null)
            // IsChecked is saved as false.
            PlanParametrarVm.SaveCheckBoxes(chk.Tag.ToString(), chk.IsChecked.GetValueOrDefault());
        }

        private void InitCheckboxesForFagelinventering()
        {
            CB_sjuk.IsChecked = false;
            CB_sjuk.IsEnabled = false;
            CB_redskada.IsChecked = false;
            CB_redskada.IsEnabled = false;
            CB_storning.IsChecked = false;
            CB_storning.IsEnabled = false;
            CB_Substrat.IsChecked = false;
            CB_Substrat.IsEnabled = false;
            CB_Insamlingsfiske.IsChecked = false;
            CB_Insamlingsfiske.IsEnabled = false;
            CB_FangstUtanVikt.IsChecked = false;
            CB_FangstUtanVikt.IsEnabled = false;
            CB_vegetation.IsChecked = false;
            CB_vegetation.IsEnabled = false;
            CB_FangstVikt.IsChecked = false;
            CB_FangstVikt.IsEnabled = false;
            // Of these checkboxes, only CB_UpprepadeProvtagningar stays editable, and it is forced
            // on.
            CB_UpprepadeProvtagningar.IsEnabled = true;
            CB_UpprepadeProvtagningar.IsChecked = true;
        }

        private void ClearAllCheckboxes()
        {
            // Resets every CheckBox that FindVisualChildren returns for this page, not just the
            // named ones.
            foreach (var chk in Common.FindVisualChildren<CheckBox>(this))
            {
                chk.IsEnabled = true;
                chk.IsChecked = false;
            }
        }
    }
}
