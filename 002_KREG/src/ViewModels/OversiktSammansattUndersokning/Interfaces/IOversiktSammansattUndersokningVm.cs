/*
 * Contract to move a KregSammansattUndersokning's priority up or down and to run an
 * import-and-save that returns a DtoImportResult.
 */
using KREG.Models;
using KREG.Models.DTO;

namespace KREG.ViewModels.OversiktSammansattUndersokning.Interfaces
{
    public interface IOversiktSammansattUndersokningVm
    {
        void IncrementPriority(KregSammansattUndersokning undersokning);
        void DecrementPriority(KregSammansattUndersokning undersokning);
        DtoImportResult ImportAndSaveSammansattUndersokningToDb();
    }
}
