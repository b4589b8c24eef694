/*
 * Declares lookup and creation of a KregKvalitetsblankettFiske from an AdwPerson, plus a check
 * that a quality item exists for a fiske.
 */
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregKvalitetBlankettFiskeService
    {
        bool KregKvalitetsItemExists(int fiskeId, int kregKvalitetItemId);
        KregKvalitetsblankettFiske Get(int kvalitetsBlankettId);

        KregKvalitetsblankettFiske CreateKregKvalitetBlankett(AdwPerson faltansvarig);
    }
}
