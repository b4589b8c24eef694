using System;
using System.IO;
using System.Linq;
using KREG.BusinessRules.Rules;
using KREG.Models;
using KREG.Models.DTO;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using Newtonsoft.Json;

namespace KREG.Services
{
    /// <summary>
    /// Writes a planned fiske, with its observations, environmental list and planned individual
    /// samples, to a JSON file and reads it back. The lookup navigations are not in the JSON, only
    /// their ids, so reading looks every referenced row up again through the unit of work.
    /// </summary>
    public class ImportExportFiskePlaneringService : IImportExportFiskePlaneringService
    {
        private const string FilenameExtension = ".json";
        private const string InkompatibelVersion = "Planeringen är gjord med KREG version {0}, som inte är kompatibel med version {1}.";
        private const string KulIdFinnsRedan = "Ett fiske med KUL id {0} finns redan i databasen.";

        /// <summary>
        /// Back-references from the children to the fiske are skipped instead of failing.
        /// </summary>
        internal static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore };

        private readonly IVersionService VersionService;

        public ImportExportFiskePlaneringService(IVersionService versionService)
        {
            VersionService = versionService;
        }

        public void ExportFiskePlanering(KregFiske fiske, string filename)
        {
            File.WriteAllText(filename, CreateFiskeInJsonFormat(fiske));
        }

        /// <summary>
        /// Rule B014: six-digit KUL id first and the date just before ".json", e.g.
        /// "004711_Mälaren_2024-05-01.json". Characters not allowed in a file name become "_".
        /// </summary>
        public string CreateDefaultFiskeFilename(KregFiske fiske)
        {
            var namn = string.Join("_", (fiske.Namn ?? string.Empty).Split(Path.GetInvalidFileNameChars()));
            return $"{fiske.KulId:D6}_{namn}_{DateTime.Now:yyyy-MM-dd}{FilenameExtension}";
        }

        public string GetFilenameExtension()
        {
            return FilenameExtension;
        }

        public string GetFileNameFilter()
        {
            return "Planerade fisken (*.json)|*.json";
        }

        /// <summary>
        /// A plan made with an incompatible version, or whose KUL id is already in the database,
        /// is refused: Succeeded is false and Ex carries the reason. The plan's JSON is kept in
        /// FiskeJson, which the export to KUL sends along.
        /// </summary>
        public FiskeImportDto ImportFiskeplanering(string completeFilename, IUnitOfWork unitOfWork, string CurrentVersion)
        {
            try
            {
                var json = File.ReadAllText(completeFilename);
                var fiske = CreateFiskeFromJsonFormat(json, unitOfWork);
                if (!VersionService.CheckVersionCompatibility(fiske.PlaneradMedVersion, CurrentVersion))
                {
                    throw new InvalidOperationException(string.Format(InkompatibelVersion, fiske.PlaneradMedVersion, CurrentVersion));
                }
                if (fiske.KulId != null && unitOfWork.KregFiske.GetAll().Any(f => f.KulId == fiske.KulId))
                {
                    throw new InvalidOperationException(string.Format(KulIdFinnsRedan, fiske.KulId));
                }
                fiske.FiskeJson = json;
                return new FiskeImportDto { KregFiske = fiske, Succeeded = true };
            }
            catch (Exception ex)
            {
                return new FiskeImportDto { Succeeded = false, Ex = ex };
            }
        }

        public KregFiske CreateFiskeFromJsonFormat(string fiskeInJsonFormat, IUnitOfWork unitOfWork)
        {
            var fiske = JsonConvert.DeserializeObject<KregFiske>(fiskeInJsonFormat, JsonSettings);

            fiske.AdwArea = Find(unitOfWork.AdwArea, fiske.AreaId);
            fiske.AdwSyfte = Find(unitOfWork.AdwSyfte, fiske.SyfteId);
            fiske.AdwArsUndersokning = Find(unitOfWork.AdwArsUndersokning, fiske.ArsundersokningId);
            fiske.AdwRedskap = Find(unitOfWork.AdwRedskap, fiske.RedId);
            fiske.AdwRedskapsgrundtyp = Find(unitOfWork.AdwRedskapgrundtyp, fiske.RedgrundtypId);
            fiske.AdwRedskapsdetaljniva = Find(unitOfWork.AdwRedskapsdetaljniva, fiske.RedskapsdetaljnivaId);
            fiske.AdwLangdstandard = Find(unitOfWork.AdwLangdstandard, fiske.LgrstdId);
            fiske.AdwProgram = Find(unitOfWork.AdwProgram, fiske.ProgId);
            fiske.AdwFisketyp = Find(unitOfWork.AdwFisketyp, fiske.FisketypId);
            fiske.AdwTidtyp = Find(unitOfWork.AdwTidtyp, fiske.TidtypId);
            fiske.AdwUndersokplan = Find(unitOfWork.AdwUndersokplan, fiske.UplanId);
            fiske.AdwPersonUpphovsrätt = Find(unitOfWork.AdwPerson, fiske.UpphovsrattId);
            fiske.AdwPersonKontrollant = Find(unitOfWork.AdwPerson, fiske.AdwPersonKontrollantId);
            fiske.AdwPersonYrkesfiskare = Find(unitOfWork.AdwPerson, fiske.AdwPersonYrkesfiskareId);
            fiske.AdwFiskeMall = Find(unitOfWork.AdwFiskeMall, fiske.AdwFiskeMallId);
            fiske.AdwPlaneratAvPerson = Find(unitOfWork.AdwPerson, fiske.PlaneratAvPersonId);
            fiske.AdwFangsttyper = fiske.AdwFangsttyperIds.Select(id => unitOfWork.AdwFangsttyp.Get(id)).ToList();

            foreach (var observation in fiske.KregObservationer)
            {
                observation.AdwFangstomrade = Find(unitOfWork.AdwFangstomrade, observation.FangomradeId);
                observation.AdwStation = Find(unitOfWork.AdwStation, observation.StnId);
            }
            foreach (var individProv in fiske.KregIndividProver)
            {
                ResolveIndividProv(individProv, unitOfWork);
            }
            foreach (var omgivning in fiske.KregOmgivningsLista)
            {
                omgivning.Omgivningsdatatyp = Find(unitOfWork.AdwOmgivningsdatatyp, omgivning.OmgivningsDataTypId);
            }
            return fiske;
        }

        /// <summary>
        /// The catch types travel as ids (AdwFangsttyperIds), so they are copied there first.
        /// </summary>
        public string CreateFiskeInJsonFormat(KregFiske kregFiske)
        {
            kregFiske.AdwFangsttyperIds = kregFiske.AdwFangsttyper.Select(f => f.FangtypId).ToList();
            return JsonConvert.SerializeObject(kregFiske, JsonSettings);
        }

        /// <summary>
        /// Rule B025: the folder for planned fisken with the current year below it.
        /// </summary>
        public string CreateDefaultDirectoryPath()
        {
            return BusinessRulesPlanFiske.GetDefaultPathForExportedFiske();
        }

        internal static void ResolveIndividProv(KregIndividProv individProv, IUnitOfWork unitOfWork)
        {
            individProv.AdwMetodind = Find(unitOfWork.AdwMetodInd, individProv.MetodikId);
            individProv.AdwArtbestamning = Find(unitOfWork.AdwArtbestamning, individProv.ArtId);
            individProv.AdwAldersstruktur = Find(unitOfWork.AdwAldersstruktur, individProv.AldersstrukturId);
            individProv.AdwGonadstatusTyp = Find(unitOfWork.AdwGonadstatusTyp, individProv.AdwGonadstatusTypId);
            individProv.AdwFangstyp = Find(unitOfWork.AdwFangsttyp, individProv.FangsttypId);
        }

        /// <summary>
        /// A missing id leaves the navigation empty.
        /// </summary>
        internal static T Find<T>(IRepository<T> repository, int? id) where T : class
        {
            return id == null ? null : repository.Get(id.Value);
        }
    }
}
