/*
 * Finds, adds and removes comments, each tied to a KUL id and to its parent through ParentTable
 * and ParentId. Most lookups scan all comments and return the first one whose navigation
 * collection holds the given fiske, survey, sample, individual or environmental row, or null when
 * none does. The Exists methods instead walk the object graph of a trip or sample.
 * CreateKregKommentar only builds the comment; it is stored once it is passed to AddKommentar.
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
    public class KregKommentarService : IKregKommentarService
    {
        private readonly IRepository<KregKommentar> repo;

        public KregKommentarService(IRepository<KregKommentar> kregKommentarRepo)
        {
            repo = kregKommentarRepo;
        }

        public KregKommentar GetFiskeKvalitetsBlankettKommentar(int fiskeId)
        {
            // Matches through the quality forms linked to the comment, by the id of the fiske on
            // each form.
            return repo.GetAll().FirstOrDefault(k => k.KregKvalitetsblankettFisken.Any(f => f.FiskeId == fiskeId));
        }

        public KregKommentar GetSammansattUndersokningKvalitetsBlankettKommentar(int sammansattUndersokningId)
        {
            return repo.GetAll().FirstOrDefault(k => k.KregKvalitetsblankettSammansattaUndersokningar.Any(f => f.SammansattUndersokningId == sammansattUndersokningId));
        }

        /// <summary>
        /// The trip's own comments and every observation below it are checked; the loop does not
        /// stop at the first hit, but the result is the same.
        /// </summary>
        public bool KommentarExistsUnderResa(KregResa resa)
        {
            var kommentarExists = resa.KregKommentarer.Any();
            foreach (var reseObservation in resa.KregReseObservationer)
            {
                if (KommentarExistUnderReseObs(reseObservation))
                {
                    kommentarExists = true;
                }
            }
            return kommentarExists;
        }

        public bool KommentarExistsForSomeIndivid(KregIndividProv individProv)
        {
            // True when at least one individual of the sample has a comment.
            return individProv.KregIndivider.Any(i => i.KregKommentarer.FirstOrDefault() != null);
        }

        public void RemoveAllKommentarerForFiske(KregFiske kregFiske)
        {
            // The null check is on the fiske, so a fiske without a KUL id removes nothing, not the
            // comments whose KulId is null.
            repo.RemoveRange(repo.GetAll().Where(k => kregFiske.KulId != null && k.KulId == kregFiske.KulId));
        }

        public void RemoveAllKommentarerForSammansattUndersokning(KregSammansattUndersokning kregSammansattUndersokning)
        {
            repo.RemoveRange(repo.GetAll().Where(k => kregSammansattUndersokning.KulId != null && k.KulId == kregSammansattUndersokning.KulId));
        }

        public bool KommentarExistUnderReseObs(KregReseObservation reseObs)
        {
            // An observation has comments when any of its environmental rows or any of its
            // biological samples has one.
            if (!reseObs.KregOmgivningsData.Any(omg => omg.KregKommentarer.Any()))
            {
                return reseObs.KregBiologiskaProver.Any(b => b.KregKommentarer.Any());
            }

            return true;
        }

        public KregKommentar GetSammansattundersokningKommentar(int samannsattundersokningId)
        {
            return repo.GetAll().FirstOrDefault(k => k.KregSammansattaUndersokningsar.Any(f => f.Id == samannsattundersokningId));
        }

        public KregKommentar GetFiskeKommentar(int fiskeId, KommentarSubTyp kommentarSubTyp)
        {
            // Both the fiske and the subtype must match, so a fiske can have one comment for each
            // subtype.
            return repo.GetAll().FirstOrDefault(k => k.KregFisken.Any(f => f.Id == fiskeId) && k.KonKommentarSubTyp == kommentarSubTyp);
        }

        public KregKommentar GetBiologisktProvKommentar(int biologisktProvId)
        {
            return repo.GetAll().FirstOrDefault(k => k.KregBiologiskaProver.Any(f => f.Id == biologisktProvId));
        }

        public KregKommentar Get(int kommentarId)
        {
            return repo.Get(kommentarId);
        }

        public KregKommentar GetIndividKommentar(int individId)
        {
            return repo.GetAll().FirstOrDefault(k => k.KregIndivider.Any(f => f.Id == individId));
        }
        public KregKommentar GetIndividProvKommentar(int individProvId)
        {
            return repo.GetAll().FirstOrDefault(k => k.KregIndividProver.Any(f => f.Id == individProvId));
        }
        public KregKommentar GetOmgivningsdataKommentar(int omgivningsDataId)
        {
            return repo.GetAll().FirstOrDefault(k => k.KregOmgivningsData.Any(f => f.Id == omgivningsDataId));
        }

        public IEnumerable<KregKommentar> GetAllForUndersokning(int kulId)
        {
            // The query is returned without ToList, so it runs each time the caller enumerates it.
            return repo.GetAll().Where(w => w.KulId == kulId);
        }

        public void AddKommentar(KregKommentar kommentar)
        {
            repo.Add(kommentar);
        }
        public void RemoveKommentar(int kommentarId)
        {
            var kommentar = Get(kommentarId);
            repo.Remove(kommentar);
        }
        /// <summary>
        /// A comment that is found but has Id 0 counts as not existing.
        /// </summary>
        public bool KommentarExists(int kommentarId)
        {
            var kommentar = Get(kommentarId);
            return kommentar != null && kommentar.Id != 0;
        }

        /// <summary>
        /// Datum is the local time of creation; the subtype is Övrigt unless another is given.
        /// </summary>
        public KregKommentar CreateKregKommentar(string kommentar, AdwPerson adwperson, int kulId, string parentTable, int parentId, KommentarSubTyp kommentarSubTyp = KommentarSubTyp.Övrigt)
        {
            return new KregKommentar
            {
                KulId = kulId,
                ParentTable = parentTable,
                ParentId = parentId,
                Kommentar = kommentar,
                AdwPerson = adwperson,
                Datum = System.DateTime.Now,
                KonKommentarSubTyp = kommentarSubTyp
            };
        }
    }
}
