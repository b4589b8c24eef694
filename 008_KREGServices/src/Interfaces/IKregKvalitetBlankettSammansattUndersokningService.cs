/*
 * Follows the fiske quality-form contract for a sammansatt undersokning: lookup by form id,
 * creation from an AdwPerson, and an item existence check.
 */
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregKvalitetBlankettSammansattUndersokningService
    {
        bool KregKvalitetsItemExists(int sammansattUndersokningId, int kregKvalitetItemId);
        KregKvalitetsblankettSammansattUndersokning Get(int kvalitetsBlankettId);

        KregKvalitetsblankettSammansattUndersokning CreateKregKvalitetBlankettSammansattUndersokning(AdwPerson faltansvarig);
    }
}
