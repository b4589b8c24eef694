/*
 * Manages biological samples that are tied to a trip observation, a gear detail and a catch type.
 * New samples are built in memory with their initial values. Lookups filter the repository by
 * observation, fishery, species or status. Removing and clearing both work with the sibling
 * services. Clearing empties the sample's length classes, set-aside length classes, disease and
 * damage records and its comment, then resets the sample's own fields to the new-sample values.
 * Remove deletes the comment and then the sample.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using KREG.Common.Enums;

namespace KREG.Services
{
    public class KregBiologisktProvService : IKregBiologisktProvService
    {
        private readonly IRepository<KregBiologisktProv> repo;
        private readonly IKregBiologisktLangdklassService KregBiologisktLangdklassService;
        private readonly IKregBiologisktSjukService KregBiologisktSjukService;
        private readonly IKregBiologisktSkadaService KregBiologisktSkadaService;
        private readonly IKregKommentarService KregKommentarService;
        private readonly IKregUndanlagdaLangdklasserService KregUndanlagdaLangdklasserService;


        public KregBiologisktProvService(IRepository<KregBiologisktProv> kregBiologisktProvRepo, IKregBiologisktLangdklassService kregBiologisktLangdklassService, IKregBiologisktSjukService kregBiologisktSjukService, IKregBiologisktSkadaService kregBiologisktSkadaService, IKregKommentarService kregKommentarService, IKregUndanlagdaLangdklasserService kregUndanlagdaLangdklasserService)
        {
            this.repo = kregBiologisktProvRepo;
            this.KregBiologisktLangdklassService = kregBiologisktLangdklassService;
            this.KregBiologisktSjukService = kregBiologisktSjukService;
            this.KregBiologisktSkadaService = kregBiologisktSkadaService;
            this.KregKommentarService = kregKommentarService;
            this.KregUndanlagdaLangdklasserService = kregUndanlagdaLangdklasserService;
        }


        /// <summary>
        /// The sample is returned without being added to the repository. Status Nyskapad, a zero
        /// Stickprov and ViktArberaknad set to false mark it as not yet filled in, and
        /// ClearAllDataForBiologisktProv restores these same values.
        /// </summary>
        public KregBiologisktProv CreateNewBiologisktProv(AdwArtbestamning art, KregReseObservation reseObservation, AdwRedskapsdetalj redskapsDetalj, AdwFangstyp fangsttyp)
        {
            return new KregBiologisktProv
            {
                AdwArtbestamning = art,
                KregReseObservation = reseObservation,
                AdwRedskapDetalj = redskapsDetalj,
                AdwFangstyp = fangsttyp,
                Status = ProvStatus.Nyskapad,
                Stickprov = 0,
                ViktArberaknad = false

            };
        }

        public IEnumerable<KregBiologisktProv> GetBioProvByRedskapAndFangsttypForObservation(KregReseObservation reseObservation, AdwRedskapsdetalj redskapsDetalj, AdwFangstyp fangsttyp)
        {

            // Matches on all three passed objects with ==, so a sample is returned only when its
            // observation, gear detail and catch type all equal the arguments.
            return repo.GetAll().Where(w => w.AdwRedskapDetalj == redskapsDetalj && w.KregReseObservation == reseObservation && w.AdwFangstyp == fangsttyp);
        }

        public KregBiologisktProv Get(int id)
            => repo.Get(id);

        public void Remove(int id)
        {
            var kregBiologisktProv = this.Get(id);
            // Only the first comment on the sample is deleted, through the comment service, before
            // the sample itself is removed.
            var kommentar = kregBiologisktProv.KregKommentarer.FirstOrDefault();
            if (kommentar != null)
            {
                this.KregKommentarService.RemoveKommentar(kommentar.Id);
            }
            repo.Remove(kregBiologisktProv);
        }

        public void ClearAllDataForBiologisktProv(int Id, int resaId, int observationId)
        {
            KregBiologisktProv kregBiologisktProv = this.Get(Id);
            // Length classes are cleared by the sample's id. Set-aside length classes have no
            // sample link, so they are cleared for the whole combination of species, observation
            // and trip: every set-aside row for that species on that observation goes, whatever
            // its length class.
            KregBiologisktLangdklassService.ClearAllForBiologisktProv(kregBiologisktProv.Id);

            KregUndanlagdaLangdklasserService.ClearAllDataForBiologisktProv(kregBiologisktProv.ArtId, observationId, resaId);

            KregBiologisktSjukService.ClearAllForBiologisktProv(Id);
            KregBiologisktSkadaService.ClearAllForBiologisktProv(Id);

            // The sample row is kept and reset rather than removed. Counts and flags go back to
            // the values CreateNewBiologisktProv sets, and both weights are nulled.
            kregBiologisktProv.Stickprov = 0;
            kregBiologisktProv.Provvikt = null;
            kregBiologisktProv.Totalvikt = null;
            kregBiologisktProv.Status = ProvStatus.Nyskapad;
            kregBiologisktProv.ViktArberaknad = false;
            var kommentar = kregBiologisktProv.KregKommentarer.FirstOrDefault();
            if (kommentar != null)
            {
                this.KregKommentarService.RemoveKommentar(kommentar.Id);
            }
        }

        public IEnumerable<KregBiologisktProv> GetAllForObservation(int observationId)
            => repo.GetAll().Where(b => b.KregReseObservation.ObservationId == observationId);

        /// <summary>
        /// Any status other than Registrerad or Nyskapad counts as validated with an anomaly. The
        /// fishery is reached through the observation.
        /// </summary>
        public IEnumerable<KregBiologisktProv> GetAllForFiskeValidatedWithAnomaly(int fiskeId)
            => repo.GetAll().Where(b => b.Status != ProvStatus.Registrerad && b.Status != ProvStatus.Nyskapad
                                          && b.KregReseObservation.KregObservation.FiskeId == fiskeId);
     
        public IEnumerable<KregBiologisktProv> GetAllForFiskeAndObservationValidatedWithAnomaly(int fiskeId, int observationId)
             => repo.GetAll().Where(b => b.Status != ProvStatus.Registrerad && b.Status != ProvStatus.Nyskapad
                                          && b.KregReseObservation.KregObservation.FiskeId == fiskeId && b.KregReseObservation.ObservationId == observationId );

        /// <summary>
        /// The other queries here are deferred and filter only when enumerated. This one reaches
        /// the fishery through the trip instead of the observation, and it turns the result into a
        /// list at once.
        /// </summary>
        public IEnumerable<KregBiologisktProv> GetAllForFiskeAndArt(KregFiske fiske, AdwArtbestamning art)
            => repo.GetAll().Where(b => b.KregReseObservation.KregResa.FiskeId == fiske.Id  && b.ArtId == art.ArtbestId).ToList();
    }
}
