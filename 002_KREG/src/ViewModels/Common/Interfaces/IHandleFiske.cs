/*
 * Deletes a KregFiske given a message and verify flag; useControlQuestion defaults to true,
 * returning bool.
 */
using KREG.Models;

namespace KREG.ViewModels.Common.Interfaces
{
    public interface IHandleFiske
    {
        #region FUNCTIONS

        bool Delete(KregFiske kregFiske, string deleteMessage, bool verifyDelete, bool useControlQuestion = true);

        #endregion FUNCTIONS
    }
}
