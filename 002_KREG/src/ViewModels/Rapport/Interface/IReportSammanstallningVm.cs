/*
 * Report summary view model that plots onto a given LkBarChartControl.
 */
using KREG.View.UserControls;

namespace KREG.ViewModels.Rapport.Interface
{
    public interface IReportSammanstallningVm
    {
        #region FUNCTIONS

        void SetGraph(LkBarChartControl barCharthGraph);

        #endregion FUNCTIONS
    }
}
