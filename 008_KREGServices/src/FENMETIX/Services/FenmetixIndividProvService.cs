using FENMETIX.Common.Enums;
using FENMETIX.Models;
using FENMETIX.Models.DTO;
using FENMETIX.Repository.Interfaces;
using FENMETIX.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace FENMETIX.Services
{
    public class FenmetixIndividProvService: IFenmetixIndividProvService
    {
        private readonly IRepository<FenmetixIndividProv> repo;

        public FenmetixIndividProvService(IRepository<FenmetixIndividProv> kregindividProvRepo)
        {
            repo = kregindividProvRepo;
        }

        public FenmetixIndividProv Get(int individprovId)
        {
            return repo.Get(individprovId);
        }

        /// <summary>
        /// Returns one entry per planned individual sample, so a species planned under several
        /// methods appears once for each and the list is not distinct.
        /// </summary>
        public IEnumerable<AdwArtbestamning> GetAllPlannedArtsForFiske(int fiskeId)
        {
            return repo.GetAll().Where(i => i.FiskeId == fiskeId).Select(a => a.AdwArtbestamning);
        }

        public IEnumerable<FenmetixIndividProv> GetAllPlannedIndividprovForFiske(int fiskeId)
        {
            // This query is materialized and its result discarded; the value returned comes only
            // from the second query below.
            repo.GetAll().Where(i => i.FiskeId == fiskeId)
                .Select(s => s.FenmetixFiske.FenmetixFiskeSamannasattUndersokning)
                .ToList();
            var individprover = repo.GetAll().Where(i => i.FiskeId == fiskeId);
            return individprover;
        }

        /// <summary>
        /// Builds the sample in memory only; nothing is added to the repository here, so the caller
        /// must persist it. Collection of individuals always starts switched off.
        /// </summary>
        public FenmetixIndividProv CreateIndividProv(FenmetixFiske fiske, AdwArtbestamning art,
            AdwMetodind metodik, AdwAldersstruktur aldersstruktur, AdwGonadstatusTyp gonadstatustyp, AdwFangstyp fangstyp)
        {
            var individProv = new FenmetixIndividProv
            {
                AdwMetodind = metodik,
                FenmetixFiske = fiske,
                AdwArtbestamning = art,
                AdwAldersstruktur = aldersstruktur,
                AdwGonadstatusTyp = gonadstatustyp,
                IndividInsamling = false,
                AdwFangstyp = fangstyp
            };

            return individProv;
        }

        public void DeleteIndividProv(FenmetixIndividProv individProv)
        {
            repo.Remove(individProv);
        }

        public IEnumerable<Metodiker> GetPlannedMetodikerForArt(int fiskeId, int artId)
        {
            // Casts the stored method id straight to the enum, so an id with no matching member
            // still comes back as a numeric enum value.
            return repo.GetAll().Where(i => i.ArtId == artId && i.FiskeId == fiskeId).Select(i => (Metodiker)i.MetodikId).ToList();
        }
        public IEnumerable<FenmetixIndividProv> GetAllIndividProverForFiske(int fiskeId)
        {
            return repo.GetAll().Where(i => i.FiskeId == fiskeId);
        }
        public void RemoveAllFromFiske(int fiskeId)
        {
            // Materializes the matching rows before removing them, so the set being deleted is not
            // enumerated while the repository changes.
            repo.RemoveRange(repo.GetAll().Where(i => i.FiskeId == fiskeId).ToList());
        }
        public IEnumerable<FenmetixIndividProv> GetSammansattaUndersokningarsIndividProvForIndividProv(FenmetixIndividProv fenmetixIndividProv, bool additiva)
        {
            // Reads through navigation properties, so FenmetixFiske and each linked composite
            // survey must be loaded; a null link throws.
            return fenmetixIndividProv.FenmetixFiske.FenmetixFiskeSamannasattUndersokning
                .Where(i => i.FiskeId == fenmetixIndividProv.FiskeId && i.Additiv == additiva)
                .Select(s => s.FenmetixSammansattUndersokning.FenmetixIndividProv).ToList();
        }
        public IEnumerable<FenmetixIndividProv> GetAllIndividProvForProvtyp(DtoProvtypForIndividProver dtoProvtypForIndividProver)
        {
            var fenmetixIndividprover = new List<FenmetixIndividProv>();
            fenmetixIndividprover.AddRange(dtoProvtypForIndividProver.IndividproverForProvtyp);

            return fenmetixIndividprover;
        }

        public IEnumerable<FenmetixIndividProv> GetAllIndividProvForUndersokning(DtoIndividProv dtoIndividProv)
        {
            // The main sample always comes first, even when null; additive samples are appended
            // only when the list is present and non-empty.
            var individprover = new List<FenmetixIndividProv>() { dtoIndividProv.FenmetixIndividprov };
            if (dtoIndividProv.FenmetixIndividprovAdditiva != null && dtoIndividProv.FenmetixIndividprovAdditiva.Any())
            {
                individprover.AddRange(dtoIndividProv.FenmetixIndividprovAdditiva);
            }

            return individprover;
        }
        public int? GetParameterSubTypId(AdwIndProvtyp adwIndProvtyp, FenmetixIndividProv fenmetixIndividProv)
        {
            // Only age and maturity sample types carry a parameter subtype; every other type
            // yields null.
            switch ((IndividProvTyp)adwIndProvtyp.Id)
            {
                case IndividProvTyp.Ålder:
                    return fenmetixIndividProv.AldersstrukturId;
                case IndividProvTyp.Könsmognad:
                    return fenmetixIndividProv.AdwGonadstatusTypId;
                default:
                    return null;
            }
        }


        public IEnumerable<FenmetixIndivid> GetAllIndivderForUndersokningAndIndividProv(FenmetixIndividProv fenmetixIndividprov, bool isMetodikKonsfordelad)
        {
            var individList = repo.GetAll().Where(r => r.Id == fenmetixIndividprov.Id).SelectMany(s => s.FenmetixIndivider).ToList();

            // For sex-distributed methods only males are kept; otherwise every individual of the
            // sample is returned.
            if (!isMetodikKonsfordelad)
            {
                return individList;
            }
            // This filter is deferred and re-runs over the materialized list on each enumeration.
            return individList.Where(k => k.Kon == Kon.Hane);
        }


    }
}
