/*
 * Sammansatt report view model that loads individ prover into a WeightLengthChartControl and lists
 * the AdwIndProvtyp to display.
 */
using KREG.Models;
using KREG.View.UserControls;
using System.Collections.Generic;

namespace KREG.ViewModels.ReportSammansattUndersokning.Interfaces
{
    public interface IReportSammansattIndividVm
    {
        #region FUNCTIONS

        void LoadIndividProv(WeightLengthChartControl weightLengthChart);

        IEnumerable<AdwIndProvtyp> GetProvtyperToDisplay();

        #endregion FUNCTIONS
    }
}
