/*
 * Admin view model contract: DbUpdated, DbVersion and KregVersion strings, database update and
 * backup restore, clearing art lists, changing the autoupdate interval, setting three board values
 * from a clicked decimal class length, and showing a ComPort status collection.
 */
using KREG.Common.Enums;
using MeasurementBoards;
using System.Collections.Generic;

namespace KREG.ViewModels.Admin
{
    public interface IAdminVm
    {
        #region PROPERTIES

        string DbUpdated { get; set; }
        string DbVersion { get; set; }
        string KregVersion { get; set; }

        #endregion PROPERTIES

        #region FUNCTIONS

        void UpdateDb();

        void SetBigFinMmValue(decimal clickedClassLength);

        void SetBigFinHalfCmValue(decimal clickedClassLength);

        void SetAquaMbValue(decimal clickedClassLength);

        void DisplayBoardStatus(ICollection<ComPort> boardStatus);

        void RestoreDbBak();

        void ClearAllArtLists();

        void ChangeAutoupdateInterval();

        #endregion FUNCTIONS
    }
}
