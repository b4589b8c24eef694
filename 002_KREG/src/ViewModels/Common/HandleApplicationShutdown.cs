using System.Windows;
using KREG.Services.Interfaces;
using KREG.View.Overlays;
using KREG.ViewModels.Common.Interfaces;

namespace KREG.ViewModels.Common
{
    /// <summary>
    /// Asks before the program closes and closes it. Resolved from the container with no arguments,
    /// so the unit of work is read from App when it is needed.
    /// </summary>
    public class HandleApplicationShutdown : IHandleApplicationShutdown
    {
        private const string AvslutaMessage = "Vill du avsluta KREG?";
        private const string AvslutaOchTaBortMessage = "Vill du avsluta KREG?\n\nPlaneringar som inte är sparade tas bort.";

        public bool ConfirmShutdown()
        {
            // Only an explicit "yes" closes; a dialog closed without an answer keeps the program open.
            return new YesNoOverlay(AvslutaMessage) { ShowInTaskbar = false }.ShowDialog() == true;
        }

        /// <summary>
        /// After a "yes" the non-saved plans, fisken and composite surveys alike, are removed and
        /// the removal is saved, as the banners' Huvudmeny buttons do.
        /// </summary>
        public bool ConfirmShutdownAndRemoveFisken()
        {
            if (new YesNoOverlay(AvslutaOchTaBortMessage) { ShowInTaskbar = false }.ShowDialog() != true) return false;

            HandleCursor.SetBusyState();
            App.Contanier.GetInstance<IKregFiskeService>().RemoveAllNonSaved();
            App.Contanier.GetInstance<IKregSammansattUndersokningService>().RemoveAllNonSaved();
            App.UnitOfWork.Complete();
            return true;
        }

        public void Shutdown()
        {
            // The loading strips run on their own threads and are closed before the application.
            HandleCursor.CloseAllLoadingWindows();
            Application.Current.Shutdown();
        }
    }
}
