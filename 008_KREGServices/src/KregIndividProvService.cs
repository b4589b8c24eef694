/*
 * Handles planned individual samples (KregIndividProv) for a fishing, mostly by filtering every
 * repository row on its fishing id. Some methods read linked data through navigation properties
 * instead of the repository, so callers must pass entities whose links are loaded. Creation builds
 * a sample in memory, and removal calls the repository directly. The DTO helpers flatten sample
 * lists into one list, and a switch picks which sub-type id a sample carries for a given sample
 * type.
 */
using KREG.Common.Enums;
using KREG.Models;
using KREG.Models.DTO;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class KregIndividProvService: IKregIndividProvService
    {
        private readonly IRepository<KregIndividProv> repo;

        public KregIndividProvService(IRepository<KregIndividProv> kregindividProvRepo)
        {
            repo = kregindividProvRepo;
        }

        public KregIndividProv Get(int individprovId)
        {
            return repo.Get(individprovId);
        }

        public IEnumerable<AdwArtbestamning> GetAllPlannedArtsForFiske(int fiskeId)
        {
            // A species appears once for every plan row it has, because there is no Distinct.
            return repo.GetAll().Where(i => i.FiskeId == fiskeId).Select(a => a.AdwArtbestamning);
        }

        public IEnumerable<KregIndividProv> GetAllPlannedIndividprovForFiske(int fiskeId)
        {
            repo.GetAll().Where(i => i.FiskeId == fiskeId)
                .Select(s => s.KregFiske.KregFiskeSamannasattUndersokning)
                .ToList();
            // Returns a deferred query that runs each time the caller enumerates it.
            return repo.GetAll().Where(i => i.FiskeId == fiskeId);
        }

        public KregIndividProv CreateIndividProv(KregFiske fiske, AdwArtbestamning art,
            AdwMetodind metodik, AdwAldersstruktur aldersstruktur, AdwGonadstatusTyp gonadstatustyp, AdwFangstyp fangstyp)
        {
            // The new sample starts with IndividInsamling set to false and is not added to the
            // repository here.
            return new KregIndividProv
            {
                AdwMetodind = metodik,
                KregFiske = fiske,
                AdwArtbestamning = art,
                AdwAldersstruktur = aldersstruktur,
                AdwGonadstatusTyp = gonadstatustyp,
                IndividInsamling = false,
                AdwFangstyp = fangstyp
            };
        }

        public void DeleteIndividProv(KregIndividProv individProv)
        {
            repo.Remove(individProv);
        }

        public IEnumerable<Metodiker> GetPlannedMetodikerForArt(int fiskeId, int artId)
        {
            // Each stored method id is cast straight to the Metodiker enum, and ToList runs the
            // query once.
            return repo.GetAll().Where(i => i.ArtId == artId && i.FiskeId == fiskeId).Select(i => (Metodiker)i.MetodikId).ToList();
        }
        public IEnumerable<KregIndividProv> GetAllIndividProverForFiske(int fiskeId)
        {
            return repo.GetAll().Where(i => i.FiskeId == fiskeId);
        }
        public void RemoveAllFromFiske(int fiskeId)
        {
            // ToList materialises the matching rows before they are passed to RemoveRange.
            repo.RemoveRange(repo.GetAll().Where(i => i.FiskeId == fiskeId).ToList());
        }
        public IEnumerable<KregIndividProv> GetSammansattaUndersokningarsIndividProvForIndividProv(KregIndividProv kregIndividProv, bool additiva)
        {
            // Reads through navigation properties, so KregFiske and each linked composite
            // survey must be loaded; a null link throws.
            return kregIndividProv.KregFiske.KregFiskeSamannasattUndersokning
                .Where(i => i.FiskeId == kregIndividProv.FiskeId && i.Additiv == additiva)
                .Select(s => s.KregSammansattUndersokning.KregIndividProv).ToList();
        }
        public IEnumerable<KregIndividProv> GetAllIndividProvForProvtyp(DtoProvtypForIndividProver dtoProvtypForIndividProver)
        {
            var kregIndividprover = new List<KregIndividProv>();
            // Copies the DTO's samples into a new list, so changing the result leaves the DTO's
            // collection unchanged.
            kregIndividprover.AddRange(dtoProvtypForIndividProver.IndividproverForProvtyp);

            return kregIndividprover;
        }

        public IEnumerable<KregIndividProv> GetAllIndividProvForUndersokning(DtoIndividProv dtoIndividProv)
        {
            // The main sample always comes first, and additive samples are appended only when the
            // list is non-null and non-empty. For example, one main sample and two additives give
            // three items, with the main sample at index 0.
            var individprover = new List<KregIndividProv>() { dtoIndividProv.KregIndividprov };
            if (dtoIndividProv.KregIndividprovAdditiva != null && dtoIndividProv.KregIndividprovAdditiva.Any())
            {
                individprover.AddRange(dtoIndividProv.KregIndividprovAdditiva);
            }

            return individprover;
        }
        public int? GetParameterSubTypId(AdwIndProvtyp adwIndProvtyp, KregIndividProv kregIndividProv)
        {
            // The type row's Id is cast to IndividProvTyp. Age returns the age-structure id,
            // sexual maturity returns the gonad-status type id, and any other type gives null.
            switch ((IndividProvTyp)adwIndProvtyp.Id)
            {
                case IndividProvTyp.Ålder:
                    return kregIndividProv.AldersstrukturId;
                case IndividProvTyp.Könsmognad:
                    return kregIndividProv.AdwGonadstatusTypId;
                default:
                    return null;
            }
        }


        public IEnumerable<KregIndivid> GetAllIndivderForUndersokningAndIndividProv(KregIndividProv kregIndividprov, bool isMetodikKonsfordelad)
        {
            // SelectMany flattens the individuals of each sample row whose Id matches the given
            // sample.
            var individList = repo.GetAll().Where(r => r.Id == kregIndividprov.Id).SelectMany(s => s.KregIndivider).ToList();

            if (!isMetodikKonsfordelad)
            {
                return individList;
            }
            // For a sex-distributed method, only individuals with Kon.Hane are kept.
            return individList.Where(k => k.Kon == Kon.Hane);
        }


    }
}
