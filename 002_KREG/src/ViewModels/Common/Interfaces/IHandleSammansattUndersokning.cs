/*
 * Supplies a default name and deletes a KregSammansattUndersokning with a message, verify flag and
 * control question defaulting to true.
 */
using KREG.Models;

namespace KREG.ViewModels.Common.Interfaces
{
    public interface IHandleSammansattUndersokning
    {
        #region FUNCTIONS

        string GetDefaultName();

        bool Delete(KregSammansattUndersokning kregSammansattUndersokning, string deleteMessage, bool verifyDelete, bool useControlQuestion = true);

        #endregion FUNCTIONS
    }
}
