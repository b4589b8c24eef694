/*
 * Contract with two bool confirmations, one also covering fisken removal, and Shutdown.
 */
namespace KREG.ViewModels.Common.Interfaces
{
    public interface IHandleApplicationShutdown
    {
        #region FUNCTIONS

        bool ConfirmShutdown();

        bool ConfirmShutdownAndRemoveFisken();

        void Shutdown();

        #endregion FUNCTIONS
    }
}
