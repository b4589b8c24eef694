/*
 * Report view model holding trip lists and selections: KregResa items and their
 * KregReseObservation items, each with a selected entry, plus loading avvikelser.
 */
using KREG.Models;
using System.Collections.ObjectModel;

namespace KREG.ViewModels.Rapport.Interface
{
    public interface IReportResaVm
    {
        #region PROPERTIES

        KregResa SelectedResa { get; set; }
        ObservableCollection<KregResa> Resor { get; set; }
        KregReseObservation SelectedReseObservation { get; set; }
        ObservableCollection<KregReseObservation> ReseObservationer { get; set; }

        #endregion PROPERTIES

        #region FUNCTIONS

        void LoadAvvikelser();

        #endregion FUNCTIONS
    }
}
