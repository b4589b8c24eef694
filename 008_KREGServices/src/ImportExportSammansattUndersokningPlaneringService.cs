/*
 * Moves a planned composite survey to and from a JSON file, using the serializer settings of the
 * fiske service. Import deserialises the file, lets Resolve look the lookup navigations up again
 * from their ids through the unit of work, and then refuses a KUL id that is already stored; every
 * exception is caught and returned in the result object instead of thrown.
 * CreateSammansattUnderokningFromJsonFormat shares Resolve but takes the template from its caller,
 * makes no KUL id check and lets exceptions through.
 */
using System;
using System.IO;
using System.Linq;
using KREG.BusinessRules.Rules;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using Newtonsoft.Json;

namespace KREG.Services
{
    /// <summary>
    /// Writes a planned composite survey, with its planned individual sample, to a JSON file and
    /// reads it back, looking the referenced lookup rows up again by id as the fiske plans do.
    /// </summary>
    public class ImportExportSammansattUndersokningPlaneringService : IImportExportSammansattUndersokningPlaneringService
    {
        private const string FilenameExtension = ".json";
        private const string KulIdFinnsRedan = "En sammansatt undersökning med KUL id {0} finns redan i databasen.";

        /// <summary>
        /// Result of an import: the survey when Succeeded, otherwise the reason in Ex.
        /// </summary>
        public class SammansattUndersokningImportDto
        {
            public KregSammansattUndersokning KregSammansattUndersokning { get; set; }
            public bool Succeeded { get; set; }
            public Exception Ex { get; set; }
        }

        public void ExportSamansattUndersokning(KregSammansattUndersokning kregSammansattUndersokning, string completeFilename)
        {
            File.WriteAllText(completeFilename, CreateSammansattUnderokningInJsonFormat(kregSammansattUndersokning));
        }

        /// <summary>
        /// Same layout as the fiske files (rule B014): six-digit KUL id, name, date, ".json".
        /// </summary>
        public string CreateDefaultSammansattundersokningFilename(KregSammansattUndersokning kregSammansattUndersokning)
        {
            // Each character not allowed in a file name splits the name and is replaced by "_",
            // e.g. "Norr/Syd" becomes "Norr_Syd"; a null name gives an empty part and so two "_"
            // in a row.
            var namn = string.Join("_", (kregSammansattUndersokning.Namn ?? string.Empty).Split(Path.GetInvalidFileNameChars()));
            // D6 pads to at least six digits, e.g. KulId 4711 gives "004711" while longer ids are
            // kept whole; a null KulId formats as empty, so the name then starts with "_".
            return $"{kregSammansattUndersokning.KulId:D6}_{namn}_{DateTime.Now:yyyy-MM-dd}{FilenameExtension}";
        }

        public string GetFilenameExtension()
        {
            return FilenameExtension;
        }

        public string GetFileNameFilter()
        {
            return "Planerade sammansatta undersökningar (*.json)|*.json";
        }

        /// <summary>
        /// Rule B025.1: the folder for planned composite surveys with the current year below it.
        /// </summary>
        public string CreateDefaultDirectoryPath()
        {
            return BusinessRulesPlanFiske.GetDefaultPathForExportedSammansattUndersokning();
        }

        /// <summary>
        /// A survey whose KUL id is already in the database is refused.
        /// </summary>
        public SammansattUndersokningImportDto ImportSammansattundersokningplanering(string completeFilename, IUnitOfWork unitOfWork)
        {
            try
            {
                var json = File.ReadAllText(completeFilename);
                // The shared settings make this file read and write with the same loop handling as
                // the fiske plans.
                var sammansattUndersokning = JsonConvert.DeserializeObject<KregSammansattUndersokning>(json, ImportExportFiskePlaneringService.JsonSettings);
                // The template comes from the file's AdwFiskeMallId; a null id leaves it null.
                Resolve(sammansattUndersokning, ImportExportFiskePlaneringService.Find(unitOfWork.AdwFiskeMall, sammansattUndersokning.AdwFiskeMallId), unitOfWork);
                // A null KulId skips the check, so such a survey can be imported any number of
                // times.
                if (sammansattUndersokning.KulId != null && unitOfWork.KregSammansattUndersokning.GetAll().Any(s => s.KulId == sammansattUndersokning.KulId))
                {
                    throw new InvalidOperationException(string.Format(KulIdFinnsRedan, sammansattUndersokning.KulId));
                }
                return new SammansattUndersokningImportDto { KregSammansattUndersokning = sammansattUndersokning, Succeeded = true };
            }
            catch (Exception ex)
            {
                return new SammansattUndersokningImportDto { Succeeded = false, Ex = ex };
            }
        }

        public string CreateSammansattUnderokningInJsonFormat(KregSammansattUndersokning selectedSammansattundersokning)
        {
            // Serialised as it stands; no navigation is copied into an id list first, unlike the
            // catch types of a fiske.
            return JsonConvert.SerializeObject(selectedSammansattundersokning, ImportExportFiskePlaneringService.JsonSettings);
        }

        public KregSammansattUndersokning CreateSammansattUnderokningFromJsonFormat(string sammansattUndersokningMallInJsonFormat, AdwFiskeMall adwFiskeMall, IUnitOfWork unitOfWork)
        {
            var sammansattUndersokning = JsonConvert.DeserializeObject<KregSammansattUndersokning>(sammansattUndersokningMallInJsonFormat, ImportExportFiskePlaneringService.JsonSettings);
            Resolve(sammansattUndersokning, adwFiskeMall, unitOfWork);
            return sammansattUndersokning;
        }

        /// <summary>
        /// Every navigation set here is overwritten from its id, so a null id clears a navigation
        /// even if the object had one.
        /// </summary>
        private static void Resolve(KregSammansattUndersokning sammansattUndersokning, AdwFiskeMall adwFiskeMall, IUnitOfWork unitOfWork)
        {
            sammansattUndersokning.AdwFiskeMall = adwFiskeMall;
            sammansattUndersokning.AdwSyfte = ImportExportFiskePlaneringService.Find(unitOfWork.AdwSyfte, sammansattUndersokning.SyfteId);
            sammansattUndersokning.AdwProgram = ImportExportFiskePlaneringService.Find(unitOfWork.AdwProgram, sammansattUndersokning.ProgId);
            sammansattUndersokning.AdwPersonUpphovsrätt = ImportExportFiskePlaneringService.Find(unitOfWork.AdwPerson, sammansattUndersokning.UpphovsrattId);
            sammansattUndersokning.AdwPersonKontrollant = ImportExportFiskePlaneringService.Find(unitOfWork.AdwPerson, sammansattUndersokning.AdwPersonKontrollantId);
            sammansattUndersokning.AdwPlaneratAvPerson = ImportExportFiskePlaneringService.Find(unitOfWork.AdwPerson, sammansattUndersokning.PlaneratAvPersonId);
            // The planned individual sample is optional; when present its lookups are resolved
            // with the same helper the fiske import uses.
            if (sammansattUndersokning.KregIndividProv != null)
            {
                ImportExportFiskePlaneringService.ResolveIndividProv(sammansattUndersokning.KregIndividProv, unitOfWork);
            }
        }
    }
}
