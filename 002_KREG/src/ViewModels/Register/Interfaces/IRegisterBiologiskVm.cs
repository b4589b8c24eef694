/*
 * View model for the biologisk registration step: it manages the ArtBifangst list and the selected
 * bifangst list, observation, redskap detaljniva and fangsttyp selection, editing a
 * KregBiologisktProv, and switching to langdklasser for a given prov.
 */
using KREG.Common.Enums;
using KREG.Models;
using System.Collections.ObjectModel;

namespace KREG.ViewModels.Register.Interfaces
{
    public interface IRegisterBiologiskVm
    {
       #region PROPERTIES
        ObservableCollection<AdwArtbestamning> ArtBifångstList { get; set; }
       #endregion PROPERTIES
        #region FUNCTIONS
        void AddSelectedArtToBioProvList(AdwArtbestamning art);

        void ShowSelectedObservations();

        void SetDetaljnivåForRedskap();

        bool GetStatusForRedskapDetaljButton();

        void ShowAllArts();

        /// <summary>
        /// The list depends on an Undersokningstyp, which GetUndersokningstyp also returns.
        /// </summary>
        void ShowAllBifångstList(Undersokningstyp undersokningstyp);

        void AddBifangstArt(AdwArtbestamning selectedBifangst);

        bool IsObsRedDetAndFangstTypSelected();

        void RefreshSelectedBifangstList();

        /// <summary>
        /// Bifangst counts are addressed by an int id, here and in DecreaseBifangst and
        /// SetNumberOfBifangst.
        /// </summary>
        void IncreaseBifangst(int biFangstId);

        void DecreaseBifangst(int biFangstId);

        void SwitchToLängdklasser(KregBiologisktProv kregBiologisktProv);

        bool CheckIfBifangstExists();

        void ShowAvaliableArtlistsForAreas();

        void SetFangsttyp();

        void EditBioProv(KregBiologisktProv currentBiologisktProv);

        void RefreshMostSelectedArtsList();

        bool IsObsSelected();

        Undersokningstyp GetUndersokningstyp();

        void SetNumberOfBifangst(int biFangstId);

        bool AnyPlanneradBifangst();

        #endregion FUNCTIONS
    }
}
