/*
 * Contract for writing a KregFiske plan to a file and reading it back, with filename, extension,
 * filter and directory helpers, plus JSON conversion in both directions.
 */
using KREG.Models;
using KREG.Models.DTO;
using KREG.Repository.Interfaces;

namespace KREG.Services.Interfaces
{
    public interface IImportExportFiskePlaneringService
    {
        void ExportFiskePlanering(KregFiske fiske, string filename);
        string CreateDefaultFiskeFilename(KregFiske fiske);
        string GetFilenameExtension();
        string GetFileNameFilter();
        /// <summary>
        /// Import works on the caller's IUnitOfWork and a current version string, and returns a
        /// FiskeImportDto instead of a bare KregFiske.
        /// </summary>
        FiskeImportDto ImportFiskeplanering(string completeFilename, IUnitOfWork unitOfWork, string CurrentVersion);
        KregFiske CreateFiskeFromJsonFormat(string fiskeInJsonFormat, IUnitOfWork unitOfWork);
        string CreateFiskeInJsonFormat(KregFiske kregFiske);
        string CreateDefaultDirectoryPath();
    }
}
