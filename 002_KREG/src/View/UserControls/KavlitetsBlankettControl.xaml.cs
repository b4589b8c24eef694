using System.Linq;
using System.Windows;
using System.Windows.Controls;
using KREG.Common.Enums;
using KREG.ViewModels.AdwParameterButtons;
using KREG.ViewModels.Common;
using KREG.ViewModels.Common.Interfaces;

namespace KREG.View.UserControls
{
    /// <summary>
    /// The quality form of a survey. Picking a performer raises UtforareChanged with the chosen
    /// AdwPerson as sender; ticking a question raises KvalitetItemSelectedChanged with the CheckBox
    /// as sender, its Tag holding the question's AdwKvalitetId.
    /// </summary>
    public partial class KavlitetsBlankettControl : UserControl
    {
        private const string KommentarFinns = "Kommentar finns";
        private const string Utforare = "Utförare";
        private const string Faltansvarig = "Fältansvarig";
        private KvalitetsBlankettControlDto Dto;
        private IHandleKommentarer HandleKommentarer;

        public event RoutedEventHandler UtforareChanged;
        public event RoutedEventHandler KvalitetItemSelectedChanged;

        public KavlitetsBlankettControl()
        {
            InitializeComponent();
            Clear();
        }

        public void InitControl(KvalitetsBlankettControlDto dto, Undersokningstyp undersokningstyp, IHandleKommentarer handleKommentarer)
        {
            Dto = dto;
            HandleKommentarer = handleKommentarer;
            TxtNamn.Text = dto.Namn;
            TxtAr.Text = dto.Ar?.ToString();
            TxtInfo.Text = dto.Info;
            TxtUtforareRubrik.Text = undersokningstyp == Undersokningstyp.SammansattUndersokning ? Faltansvarig : Utforare;
            BtnUtforare.Content = dto.Utforare?.FullstandigtNamn;
            // Callers refill the same collection, so the control is given a copy to reload from.
            KvalitetItems.ItemsSource = dto.Items.ToList();
            BtnUtforare.IsEnabled = true;
            BtnKommentar.IsEnabled = true;
            SetKommentarStatus();
        }

        /// <summary>
        /// Empties the form and disables its buttons until the next InitControl.
        /// </summary>
        public void Clear()
        {
            Dto = null;
            TxtNamn.Text = string.Empty;
            TxtAr.Text = string.Empty;
            TxtInfo.Text = string.Empty;
            TxtKommentarStatus.Text = string.Empty;
            BtnUtforare.Content = null;
            KvalitetItems.ItemsSource = null;
            BtnUtforare.IsEnabled = false;
            BtnKommentar.IsEnabled = false;
        }

        private void BtnUtforare_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            var person = AdwpersonParameter.SelectUserByRole(Dto.Utforare, SessionRole.Faltansvarig, TxtUtforareRubrik.Text);
            // Leaving the list without a choice keeps the current performer.
            if (person == null) return;
            Dto.Utforare = person;
            BtnUtforare.Content = person.FullstandigtNamn;
            UtforareChanged?.Invoke(person, e);
        }

        private void CheckBoxKvalitet_OnClick(object sender, RoutedEventArgs e)
        {
            KvalitetItemSelectedChanged?.Invoke(sender, e);
        }

        private void BtnKommentar_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            HandleKommentarer.DisplayAndEditKommentarer(Dto.Blankett);
            SetKommentarStatus();
        }

        private void SetKommentarStatus()
        {
            TxtKommentarStatus.Text = HandleKommentarer.KommentarExists(Dto.Blankett) ? KommentarFinns : string.Empty;
        }
    }
}
