/*
 * Contract for writing a KregSammansattUndersokning to a file and reading it back, with filename,
 * extension, filter and directory helpers, plus JSON conversion in both directions.
 */
using KREG.Models;
using KREG.Repository.Interfaces;

namespace KREG.Services.Interfaces
{
    public interface IImportExportSammansattUndersokningPlaneringService
    {
        void ExportSamansattUndersokning(KregSammansattUndersokning kregSammansattUndersokning, string completeFilename);
        string CreateDefaultSammansattundersokningFilename(KregSammansattUndersokning kregSammansattUndersokning);
        string GetFilenameExtension();
        string GetFileNameFilter();
        string CreateDefaultDirectoryPath();
        /// <summary>
        /// The return type is nested inside the ImportExportSammansattUndersokningPlaneringService
        /// class, so this interface refers to that concrete class.
        /// </summary>
        ImportExportSammansattUndersokningPlaneringService.SammansattUndersokningImportDto ImportSammansattundersokningplanering(string completeFilename, IUnitOfWork unitOfWork);
        string CreateSammansattUnderokningInJsonFormat(KregSammansattUndersokning selectedSammansattundersokning);
        /// <summary>
        /// Building from JSON also needs an AdwFiskeMall and the caller's unit of work.
        /// </summary>
        KregSammansattUndersokning CreateSammansattUnderokningFromJsonFormat(string sammansattUndersokningMallInJsonFormat, AdwFiskeMall adwFiskeMall, IUnitOfWork unitOfWork);
    }
}
