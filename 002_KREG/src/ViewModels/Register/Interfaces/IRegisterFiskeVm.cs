/*
 * Register view model over a list of KregFiske and the selected one: import-and-save returning
 * DtoImportResult, and resa create, delete by index, validate and redate by index.
 */
using KREG.BusinessRules.Common;
using KREG.Models;
using KREG.Models.DTO;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace KREG.ViewModels.Register.Interfaces
{
    public interface IRegisterFiskeVm
    {
        #region PROPERTIES

        ObservableCollection<KregFiske> FiskenList { get; set; }
        KregFiske SelectedFiske { get; set; }

        #endregion PROPERTIES

        #region FUNCTIONS

        DtoImportResult ImportAndSaveFiskeToDb();

        void DeleteChoosenResa(int index);

        void CreateNewResa();

        /// <summary>
        /// Results come back as ValidationResult items, which BuildValidationMessage accepts to
        /// form a StringBuilder.
        /// </summary>
        IEnumerable<ValidationResult> ValidateResa(KregResa kregResa);

        System.Text.StringBuilder BuildValidationMessage(IEnumerable<ValidationResult> validationResult);

        void GetAndSetNewDateForResa(int resaToEditIndex);

        #endregion FUNCTIONS
    }
}
