/*
 * Plans over a KregFiske: list all arts, show parameters for a chosen AdwArtbestamning, delete a
 * chosen art by index.
 */
using KREG.Models;

namespace KREG.ViewModels.Plan.Interfaces
{
    public interface IPlanFiskeIndividProvVm
    {
        #region PROPERTIES

        KregFiske Fiske { get; set; }

        #endregion PROPERTIES

        #region FUNCTIONS

        void ShowAllArts();

        void ShowAndGetIndProvParameters(AdwArtbestamning selectedArt);

        void DeleteChoosenArt(int selectedIndex);

        #endregion FUNCTIONS
    }
}
