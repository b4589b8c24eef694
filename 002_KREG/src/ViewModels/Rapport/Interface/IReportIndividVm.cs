/*
 * Report view model that loads individ prover into a WeightLengthChartControl and lists which
 * AdwIndProvtyp to display.
 */
using KREG.Models;
using KREG.View.UserControls;
using System.Collections.Generic;

namespace KREG.ViewModels.Rapport.Interface
{
    public interface IReportIndividVm
    {
        #region FUNCTIONS

        void LoadIndividProv(WeightLengthChartControl weightLengthChart);

        IEnumerable<AdwIndProvtyp> GetProvtyperToDisplay();

        #endregion FUNCTIONS
    }
}
