/*
 * Page showing one individual sample. Its constructor binds the grid to the view model, has the
 * model draw the sample into the weight-length chart, and gives the table control the sample types
 * to show.
 */
using System.Windows;
using System.Windows.Controls;
using KREG.View.Interface;
using KREG.ViewModels.ReportSammansattUndersokning.Interfaces;

namespace KREG.View.ReportSammansattUndersokning
{
    /// <summary>
    /// Interaction logic for ReportSammansattIndividCanvas.xaml
    /// </summary>
    public partial class ReportSammansattIndividCanvas : Page, ICanvas
    {
        private readonly IReportSammansattIndividVm SammansattIndividVm;
        public ReportSammansattIndividCanvas(IReportSammansattIndividVm sammansattIndividVm)
        {
            InitializeComponent();
            SammansattIndividVm = sammansattIndividVm;
            MainGrid.DataContext = SammansattIndividVm;
            SammansattIndividVm.LoadIndividProv(WeightLengthChart);
            IndividTabellControl.ProvtyperToDisplay = SammansattIndividVm.GetProvtyperToDisplay();
        }

        /// <summary>
        /// Leaving this page is never blocked.
        /// </summary>
        public bool CloseRoutine()
        {
            return true;
        }
    }
}
