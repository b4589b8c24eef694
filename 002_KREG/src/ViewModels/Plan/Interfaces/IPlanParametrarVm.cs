/*
 * Plan parameter view model: saves checkbox values by item name, fills a MultiSelectionControl for
 * a FangsttypTyper value, finishes setup and validates the default fangsttyp.
 */
using KREG.Common.Enums;
using KREG.Common.EventArgs;
using KREG.View.UserControls;
using System;

namespace KREG.ViewModels.Plan.Interfaces
{
    public interface IPlanParametrarVm
    {
        #region EVENTS

        /// <summary>
        /// Subscribers receive the change as FangsttypEventsArgs.
        /// </summary>
        event EventHandler<FangsttypEventsArgs> SelectedFangsttypChanged;

        #endregion EVENTS

        #region FUNCTIONS

        void SaveCheckBoxes(string item, bool value);

        void InitFangsttypMultiSelect(MultiSelectionControl fangTypMultiSelect, FangsttypTyper fangsttypTypEnum);

        void CompleteInit();

        bool ValidateDefaultFangTyp();

        #endregion FUNCTIONS
    }
}
