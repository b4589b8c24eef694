/*
 * Register view model for individer: it holds the current DtoIndivid, the DtoIndividProv list and
 * an edit-mode flag, and offers creation, validation, save and delete of individer, per-provtyp
 * update calls that each return a string, comment and sjukdom handling, and refresh of the
 * weight-length and kon charts.
 */
using KREG.Common.Enums;
using KREG.Models;
using KREG.Models.DTO;
using KREG.View.UserControls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace KREG.ViewModels.Register.Interfaces
{
    public interface IRegisterIndividVm
    {
        #region PROPERTIES

        DtoIndivid CurrentIndivid { get; set; }

        ObservableCollection<DtoIndividProv> DtoIndividProv { get; set; }

        bool IndividInEditMode { get; set; }

        #endregion PROPERTIES

        #region FUNCTIONS

        /// <summary>
        /// Takes only the Kon value and returns the new KregIndivid.
        /// </summary>
        KregIndivid CreateIndivd(Kon kon);

        IEnumerable<AdwIndProvtyp> GetProvtyperToDisplayInTable();

        /// <summary>
        /// Returns a nullable decimal, so callers must handle a missing value for the given
        /// IndividProvTyp.
        /// </summary>
        decimal? GetIndividParameterValue(KregIndivid individ, IndividProvTyp individProvtyp);

        /// <summary>
        /// Takes the weight-length chart along with the delete and returns a bool.
        /// </summary>
        bool DeleteIndivd(WeightLengthChartControl weightLengthChart);

        bool SelectBatch();

        bool CheckIfIndividprovCommentExists();

        bool ValidateAndSaveIndivid();

        bool HasSelectedMetodikKonsfordelning();

        bool CheckIfToEnableProvtypButtonAndSetOrRemoveLopnummer(KregIndivid individ, DtoProvtypForIndividProver dtoProvtypForIndividProver);

        bool EnableSaveButton();

        /// <summary>
        /// Takes the new and the old KregIndivid and returns a bool.
        /// </summary>
        bool HasKonChangedFromHona(KregIndivid individ, KregIndivid oldIndivid);

        bool SelectSymptom();

        string AddEnhetToresult(AdwIndProvtyp adwIndividAdwIndProvtyp, string result);

        /// <summary>
        /// Each Update call from here to UpdateVridenhetValueForProvtyp returns a string and takes
        /// the current DtoIndivid plus its DtoProvtypForIndividProver, but parameter order differs
        /// between them, so check it at each call; this one also takes the chart first.
        /// </summary>
        string UpdateWeightOrLength(WeightLengthChartControl weightLengthChart, DtoProvtypForIndividProver dtoProvtypForIndividProver, IndividProvTyp individProvtyp, DtoIndivid dtoCurrentIndivid);

        string UpdateYesNoValueForProvtyp(DtoIndivid dtoCurrentIndivid, DtoProvtypForIndividProver dtoProvtypForIndividProver, IndividProvTyp individProvtyp);

        string UpdateKon(DtoIndivid dtoCurrentIndivid, DtoProvtypForIndividProver dtoProvtypForIndividProver);

        string UpdateAlder(DtoIndivid dtoCurrentIndivid, DtoProvtypForIndividProver dtoProvtypForIndividProver);

        string UpdateGonadStatus(DtoIndivid dtoCurrentIndivid, DtoProvtypForIndividProver dtoProvtypForIndividProver);

        /// <summary>
        /// Here, as in the two generic updates below, the provtyp DTO comes before the current
        /// individ.
        /// </summary>
        string UpdateWeight(DtoProvtypForIndividProver dtoProvtypForIndividProver, DtoIndivid dtoCurrentIndivid, IndividProvTyp individProvtyp);

        string UpdateGenericIntValue(DtoProvtypForIndividProver dtoProvtypForIndividProver, DtoIndivid dtoCurrentIndivid, IndividProvTyp individProvtyp);

        string UpdateGenericDecimalValue(DtoProvtypForIndividProver dtoProvtypForIndividProver, DtoIndivid dtoCurrentIndivid, IndividProvTyp individProvtyp);

        string UpdateVridenhetValueForProvtyp(DtoIndivid dtoCurrentIndivid, DtoProvtypForIndividProver dtoProvtypForIndividProver, IndividProvTyp individProvtyp);

        string ManageKommentar(DtoIndivid dtoCurrentIndivid);

        void DisplayIndividerInTable();

        void SwitchToIndividprovInmatning(DtoIndividProv kregIndividProv);

        void SwitchToIndividSelectProvInmatning();

        void DisplayAndEditIndividProvComment();

        void InitGraph(WeightLengthChartControl weightLengthChart);

        void RefreshMålbilder();

        void RefreshGraphs(WeightLengthChartControl weightLengthChart, KonBarChartControl konBarChart);

        void RefreshSomatiskVikt();

        /// <summary>
        /// Takes a MethodBase, which a caller can obtain with MethodBase.GetCurrentMethod() to pass
        /// its own method.
        /// </summary>
        void SaveUnitOfWork(MethodBase callingMethod);

        void Reload();

        void ReloadKregIndividProv();

        void ChangeObservationForIndivid(DtoIndivid dtoCurrentIndivid);

        void DecrementMalbilderForLangdklass(DtoIndivid dtoCurrentIndivid);

        void SetIndividInsamlingar();

        void ToggleIndGraphMode();

        /// <summary>
        /// Takes the chart and the DtoIndivid to take out of it.
        /// </summary>
        void RemoveIndividFromGraph(WeightLengthChartControl weightLengthChart, DtoIndivid dtoIndivid);

        void RemoveDataForHona(DtoIndivid dtoCurrentIndivid, DtoProvtypForIndividProver dtoProvtypForIndividProver);

        void GetSjukdomarForIndivid(DtoIndivid dtoCurrentIndivid);

        void RemoveSjukdomarIfExists(DtoIndivid dtoCurrentIndivid);

        void AddSelectedSjukdomar(DtoIndivid dtoCurrentIndivid);

        /// <summary>
        /// The increment flag sets the direction of the change for that individ.
        /// </summary>
        void UpdateKonBarChart(KonBarChartControl konBarChartControl, KregIndivid individ, bool increment);

        #endregion FUNCTIONS
    }
}
