/*
 * Declares three export operations to Kul, each taking a caller-supplied ConcurrentStack of
 * strings and an integer id. Two of them also take an AdwPerson, and one also takes an
 * Undersokningstyp.
 */
using KREG.Common.Enums;
using KREG.Models;
using System.Collections.Concurrent;


namespace KREG.Services.ImportExport.Kul.Interfaces
{
    public interface IKulExporter
    {
        void ExportFiskeToKul(ConcurrentStack<string> loadStack, int kregFiskeId, AdwPerson adwPerson);
        void ExportToKulAsMall(ConcurrentStack<string> loadStack, int kregFiskeId, AdwPerson adwPerson, Undersokningstyp undersokningstyp);

        void ExportSammansattUndersokningToKul(ConcurrentStack<string> loadStack,
            int sammansattUndersokningId);
    }
}
