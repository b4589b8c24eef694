/*
 * Links or unlinks a KregSammansattUndersokning to the fiske and toggles its additiv status, each
 * call taking the undersokning itself.
 */
using KREG.Models;

namespace KREG.ViewModels.Plan.Interfaces
{
    public interface IPlanSammansattaVm
    {
        #region FUNCTIONS

        void LinkSammansattToFiske(KregSammansattUndersokning sammansattUndersokning);

        void RemoveLinkSammansattToFiske(KregSammansattUndersokning sammansattUndersokning);

        void ToggleAdditivStatus(KregSammansattUndersokning sammansattUndersokning);

        #endregion FUNCTIONS
    }
}
