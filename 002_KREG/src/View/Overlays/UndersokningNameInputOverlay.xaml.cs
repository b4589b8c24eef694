/*
 * A dialog where the user types a text value or picks one through an AdwFiske chooser, and the
 * caller reads it back through GetResult. The constructor binds the grid to the window itself, so
 * the text box and TextValue stay in step. The OK button or the Return key only closes the window.
 * GetResult returns whatever TextValue holds at that point, and GetLastAction always reports None.
 */
using KREG.BusinessRules.Common;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Services.Interfaces;
using KREG.ViewModels.AdwParameterButtons;
using KREG.ViewModels.Common;
using PropertyChanged;
using System.Security.Claims;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace KREG.View.Overlays
{
    /// <summary>
    /// Interaction logic for UndersokningNameInputOverlay.xaml
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class UndersokningNameInputOverlay : Window, IOverlayGenericResult<string>
    {
        public UndersokningNameInputOverlay(string name, string value, bool showListButton = true)
        {
            OverlayName = name;
            TextValue = value;
            Owner = App.MainWindow;
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            InitializeComponent();
            // The attribute on the class raises change notifications, so setting TextValue from
            // the chooser shows up in the bound text box.
            MainGrid.DataContext = this;
            WindowStyle = WindowStyle.None;
            // Hidden rather than Collapsed keeps the button's space in the layout when the list is
            // not offered.
            BtnChoose.Visibility = showListButton ? Visibility.Visible : Visibility.Hidden;
            // Loads the record with key -1 as the starting selection for the chooser.
            SelectedAdwFiske = App.Contanier.GetInstance<IAdwFiskeService>().Get(-1);
            this.ValueBox.Focus();

        }

        public string OverlayName { get; set; }
        public string TextValue { get; set; }
        public AdwFiske SelectedAdwFiske { get; set; }

        //Allow the movement/dragging of the window by clicking on an empty area
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            HandleCursor.SetBusyState();
            base.OnMouseLeftButtonDown(e);
            DragMove();
        }

        #region Events

        /// <summary>
        /// a button, to send the entered text to the result property
        /// </summary>

        private void Btn_OKClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            Close();
        }

        /// <summary>
        /// allows to accept the entered text by pressing the enter key (MainGrid works fine in debugger, but not in "developer") 
        /// </summary>

        private void ValueBox_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Close();
            }
        }
        #endregion

        #region Implementation

        public string GetResult()
        {
            return TextValue;
        }

        public OverlayLastAction GetLastAction()
        {
            return OverlayLastAction.None;
        }



        private void BtnChoose_Click(object sender, RoutedEventArgs e)
        {
            var before = TextValue;
            // The null-conditional yields null when the chooser returns no entry.
            var name = SelectAdwFiske()?.FiskeNamn;

            // Keeps the previous text when there is no selection or the selected entry has no
            // name.
            TextValue = name ?? before;
        }


        private AdwFiske SelectAdwFiske()
        {
            // Refills the selection if it became null, for example after an earlier chooser
            // returned null.
            if (SelectedAdwFiske == null)
            {
                SelectedAdwFiske = App.Contanier.GetInstance<IAdwFiskeService>().Get(-1);
            }

            // Whatever SelectFiske returns, null included, becomes the stored selection and the
            // start point for the next open.
            SelectedAdwFiske = AdwFiskeParameter.SelectFiske(SelectedAdwFiske);

            return SelectedAdwFiske;
        }

        #endregion
    }
}
