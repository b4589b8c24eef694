/*
 * Kul contract over any undersokning type: try setting its Kul id, test if loaded, fetch
 * DtoParametersFromKul.
 */
using KREG.Models.DTO;

namespace KREG.ViewModels.Common.Interfaces
{
    public interface IHandleKul
    {
        #region FUNCTIONS

        bool TrySetKulIdForUndersokning<T>(T undersokning);

        DtoParametersFromKul GetLatestVersionsFromKul();

        bool IsUndersokningLoadedToKul<T>(T undersokning);

        #endregion FUNCTIONS
    }
}
