using FENMETIX.Common.Enums;
using FENMETIX.Models;
using FENMETIX.Models.DTO;
using FENMETIX.Repository.Interfaces;
using FENMETIX.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace FENMETIX.Services
{
    public class FenmetixKommentarService : IFenmetixKommentarService
    {
        private readonly IRepository<FenmetixKommentar> repo;

        public FenmetixKommentarService(IRepository<FenmetixKommentar> fenmetixKommentarRepo)
        {
            repo = fenmetixKommentarRepo;
        }

        public FenmetixKommentar GetFiskeKvalitetsBlankettKommentar(int fiskeId)
        {
            // Returns the first comment linked to any quality form of the survey; with several
            // matches, which one is returned depends on the repository's ordering.
            return repo.GetAll().FirstOrDefault(k => k.FenmetixKvalitetsblankettFisken.Any(f => f.FiskeId == fiskeId));
        }

        public FenmetixKommentar GetSammansattUndersokningKvalitetsBlankettKommentar(int sammansattUndersokningId)
        {
            return repo.GetAll().FirstOrDefault(k => k.FenmetixKvalitetsblankettSammansattaUndersokningar.Any(f => f.SammansattUndersokningId == sammansattUndersokningId));
        }

        public bool KommentarExistsUnderResa(FenmetixResa resa)
        {
            // True if the trip itself has a comment or any of its trip observations has one; the
            // loop keeps going after a hit, so the result is the same either way.
            var kommentarExists = resa.FenmetixKommentarer.Any();
            foreach (var reseObservation in resa.FenmetixReseObservationer)
            {
                if (KommentarExistUnderReseObs(reseObservation))
                {
                    kommentarExists = true;
                }
            }
            return kommentarExists;
        }

        public bool KommentarExistsForSomeIndivid(FenmetixIndividProv individProv)
        {
            // True when at least one individual of the sample has any comment.
            return individProv.FenmetixIndivider.Any(i => i.FenmetixKommentarer.FirstOrDefault() != null);
        }

        public void RemoveAllKommentarerForFiske(FenmetixFiske fenmetixFiske)
        {
            // The null check on KulId is part of the filter, so a survey without a KulId removes
            // nothing rather than matching comments whose KulId is also null.
            repo.RemoveRange(repo.GetAll().Where(k => fenmetixFiske.KulId != null && k.KulId == fenmetixFiske.KulId));
        }

        public void RemoveAllKommentarerForSammansattUndersokning(FenmetixSammansattUndersokning fenmetixSammansattUndersokning)
        {
            repo.RemoveRange(repo.GetAll().Where(k => fenmetixSammansattUndersokning.KulId != null && k.KulId == fenmetixSammansattUndersokning.KulId));
        }

        public bool KommentarExistUnderReseObs(FenmetixReseObservation reseObs)
        {
            // Environmental data is checked first; biological samples are checked only when no
            // environmental data has a comment.
            if (!reseObs.FenmetixOmgivningsData.Any(omg => omg.FenmetixKommentarer.Any()))
            {
                return reseObs.FenmetixBiologiskaProver.Any(b => b.FenmetixKommentarer.Any());
            }

            return true;
        }

        public FenmetixKommentar GetSammansattundersokningKommentar(int samannsattundersokningId)
        {
            return repo.GetAll().FirstOrDefault(k => k.FenmetixSammansattaUndersokningsar.Any(f => f.Id == samannsattundersokningId));
        }

        public FenmetixKommentar GetFiskeKommentar(int fiskeId, KommentarSubTyp kommentarSubTyp)
        {
            // A survey can hold one comment per subtype; the subtype has to match as well as the
            // survey.
            return repo.GetAll().FirstOrDefault(k => k.FenmetixFisken.Any(f => f.Id == fiskeId) && k.KonKommentarSubTyp == kommentarSubTyp);
        }

        public FenmetixKommentar GetBiologisktProvKommentar(int biologisktProvId)
        {
            return repo.GetAll().FirstOrDefault(k => k.FenmetixBiologiskaProver.Any(f => f.Id == biologisktProvId));
        }

        public FenmetixKommentar Get(int kommentarId)
        {
            return repo.Get(kommentarId);
        }

        public FenmetixKommentar GetIndividKommentar(int individId)
        {
            return repo.GetAll().FirstOrDefault(k => k.FenmetixIndivider.Any(f => f.Id == individId));
        }
        public FenmetixKommentar GetIndividProvKommentar(int individProvId)
        {
            return repo.GetAll().FirstOrDefault(k => k.FenmetixIndividProver.Any(f => f.Id == individProvId));
        }
        public FenmetixKommentar GetOmgivningsdataKommentar(int omgivningsDataId)
        {
            return repo.GetAll().FirstOrDefault(k => k.FenmetixOmgivningsData.Any(f => f.Id == omgivningsDataId));
        }

        public IEnumerable<FenmetixKommentar> GetAllForUndersokning(int kulId)
        {
            return repo.GetAll().Where(w => w.KulId == kulId);
        }

        public void AddKommentar(FenmetixKommentar kommentar)
        {
            repo.Add(kommentar);
        }
        public void RemoveKommentar(int kommentarId)
        {
            var kommentar = Get(kommentarId);
            repo.Remove(kommentar);
        }
        /// <summary>
        /// A stored comment counts only if it is found and has a non-zero Id.
        /// </summary>
        public bool KommentarExists(int kommentarId)
        {
            var kommentar = Get(kommentarId);
            return kommentar != null && kommentar.Id != 0;
        }

        /// <summary>
        /// Creates the comment in memory, stamped with local time; AddKommentar must be called to
        /// store it. The subtype defaults to Övrigt when not given.
        /// </summary>
        public FenmetixKommentar CreateFenmetixKommentar(string kommentar, AdwPerson adwperson, int kulId, string parentTable, int parentId, KommentarSubTyp kommentarSubTyp = KommentarSubTyp.Övrigt)
        {
            var kreKommentar = new FenmetixKommentar
            {
                KulId = kulId,
                ParentTable = parentTable,
                ParentId = parentId,
                Kommentar = kommentar,
                AdwPerson = adwperson,
                Datum = System.DateTime.Now,
                KonKommentarSubTyp = kommentarSubTyp
            };
            return kreKommentar;
        }
    }
}
