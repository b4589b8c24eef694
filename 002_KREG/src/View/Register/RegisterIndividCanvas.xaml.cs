/*
 * Code-behind for the individual-sample registration view, bound to an IRegisterIndividVm. When
 * the view model has no DtoIndividProv entries it shows a placeholder text in place of the scroll
 * area. Each sample button carries its plan in Tag, which is passed to the view model to switch to
 * data entry. Loading collections re-checks the placeholder, and wheel input is forwarded to the
 * parent element.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using KREG.Models.DTO;
using KREG.View.Interface;
using KREG.ViewModels.Common;
using KREG.ViewModels.Register.Interfaces;

namespace KREG.View.Register
{
    /// <summary>
    /// Interaction logic for RegisterIndividCanvas.xaml
    /// </summary>
    public partial class RegisterIndividCanvas : ICanvas
    {
        private readonly IRegisterIndividVm RegisterIndividVm;

        public RegisterIndividCanvas(IRegisterIndividVm registerIndividVm)
        {
            RegisterIndividVm = registerIndividVm;
            InitializeComponent();
            MainGrid.DataContext = RegisterIndividVm;
            SetScrollViewVisibility();
        }
       
        private void SetScrollViewVisibility()
        {
            // The choice depends only on whether DtoIndividProv is empty at the moment of the
            // call.
            if (NoIndividProvPlanned(RegisterIndividVm))
            {
                TextIngetIndividProvFinns.Visibility = Visibility.Visible;
                ScrollIndividProv.Visibility = Visibility.Collapsed;
            }
            else
            {
                TextIngetIndividProvFinns.Visibility = Visibility.Collapsed;
                ScrollIndividProv.Visibility = Visibility.Visible;
            }
        }

        private static bool NoIndividProvPlanned(IRegisterIndividVm registerIndividVm) => !registerIndividVm.DtoIndividProv.Any();
        
        /// <summary>
        /// Always allows closing, with no checks.
        /// </summary>
        public bool CloseRoutine()
        {
            return true;
        }

        private void Mouse_previewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // An event that is already handled is skipped, so a forwarded copy stops after one
            // level.
            if (e.Handled) return;

            e.Handled = true;
            var e2 = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = MouseWheelEvent,
                Source = sender
            };
            var parent = ((Control)sender).Parent as UIElement;
            parent?.RaiseEvent(e2);
        }

        private void BtnSelectArtMetod_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            // Buttons whose Tag is not a DtoIndividProv are ignored.
            if (!(((Button)sender).Tag is DtoIndividProv individPlanToImport)) return;

            HandleCursor.SetBusyState();

            RegisterIndividVm.SwitchToIndividprovInmatning(individPlanToImport);
        }

        private void BtnIndividInsamling_OnClick(object sender, RoutedEventArgs e)
        {
            RegisterIndividVm.SetIndividInsamlingar();
            // Visibility is worked out again here because SetIndividInsamlingar may have changed
            // DtoIndividProv.
            SetScrollViewVisibility();
        }
    }
}
