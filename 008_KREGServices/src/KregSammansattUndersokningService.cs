/*
 * Keeps KregSammansattUndersokning records and their KregFiskeSammanasattUndersokning link rows to
 * a fiske. New surveys are built from DefaultValue lookups, SetPlanFromMall fills a plan from a
 * mall survey, and CheckIfPlanDiffersFromMall reports which of its fields no longer match the
 * mall. Prioritet is an ordering where 1 comes first; the increment and decrement methods move one
 * survey a single step by swapping it with its neighbour. Each link's Additiv flag splits a
 * fiske's linked samples between the two GetIndividProv queries. Both single and bulk removal
 * clear comments through the comment service before the survey rows are removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class KregSammansattUndersokningService : IKregSammansattUndersokningService
    {
        /// <summary>
        /// Sentinel id -1 passed to the Adw lookup services: Create uses it for every initial
        /// reference, and SetPlanFromMall uses it whenever the mall's nullable id is null.
        /// </summary>
        private const int DefaultValue = -1;
        private readonly IRepository<KregSammansattUndersokning> repo;
        /// <summary>
        /// Holds the link rows between a fiske and a survey; the Additiv flag on each row decides
        /// which of the two GetIndividProv queries returns that survey's sample.
        /// </summary>
        private readonly IRepository<KregFiskeSammanasattUndersokning> FiskeSammansattRepo;
        private readonly IAdwSyfteService AdwSyfteService;
        private readonly IAdwProgramService AdwProgramService;
        private readonly IAdwPersonService AdwPersonService;
        private readonly IAdwFiskeMallService AdwFiskeMallService;
        private readonly IAdwMetodikerService AdwMetodikerService;
        private readonly IAdwAldersstrukturService AdwAldersstrukturService;
        private readonly IAdwGonadStatusTypService AdwGonadStatusTypService;
        private readonly IAdwArtService AdwArtService;
        private readonly IKregIndividProvService KregIndividProvService;
        private readonly IKregKommentarService KregKommentarService;
        private readonly IAdwFangstypService FangstypService;

        public KregSammansattUndersokningService(
            IRepository<KregSammansattUndersokning> kregSammansattUndersokningRepo,
            IRepository<KregFiskeSammanasattUndersokning> fiskeSammansattRepo,
            IAdwSyfteService adwSyfteService,
            IAdwProgramService adwProgramService,
            IAdwPersonService adwPersonService,
            IAdwFiskeMallService adwFiskeMallService,
            IAdwMetodikerService adwMetodikerService,
            IAdwAldersstrukturService adwAldersstrukturService,
            IAdwGonadStatusTypService adwGonadStatusTypService,
            IAdwArtService adwArtService,
            IKregKommentarService kregKommentarService,
            IKregIndividProvService kregIndividProvService,
            IAdwFangstypService fangstypService)
        {
            repo = kregSammansattUndersokningRepo;
            FiskeSammansattRepo = fiskeSammansattRepo;
            AdwSyfteService = adwSyfteService;
            AdwProgramService = adwProgramService;
            AdwPersonService = adwPersonService;
            AdwFiskeMallService = adwFiskeMallService;
            AdwMetodikerService = adwMetodikerService;
            AdwAldersstrukturService = adwAldersstrukturService;
            AdwGonadStatusTypService = adwGonadStatusTypService;
            AdwArtService = adwArtService;
            KregIndividProvService = kregIndividProvService;
            KregKommentarService = kregKommentarService;
            FangstypService = fangstypService;
        }

        /// <summary>
        /// Starts from the link rows, keeps those for this fiske marked Additiv, then keeps surveys
        /// whose sample has the given art and whose AdwMetodind.Konsfordelad equals isKonsfordelad.
        /// Results come in ascending survey Prioritet, so priority 1 comes first; a survey with two
        /// link rows to the same fiske would appear twice.
        /// </summary>
        public IEnumerable<KregIndividProv> GetIndividProvForAdditivaSmammansattaUndersokningar(KregFiske kregFiske, AdwArtbestamning art, bool isKonsfordelad)
        {
            return FiskeSammansattRepo.GetAll()
                .Where(s => s.FiskeId == kregFiske.Id && s.Additiv)
                .Select(s => s.KregSammansattUndersokning)
                .Where(w => w.KregIndividProv.AdwArtbestamning == art && w.KregIndividProv.AdwMetodind.Konsfordelad == isKonsfordelad)
                .Select(s => s.KregIndividProv)
                .OrderBy(o => o.KregSammansattUndersokning.Prioritet);
        }

        /// <summary>
        /// Counterpart of the additive query without the art or Konsfordelad filter: every
        /// non-additive link for this fiske yields its survey's sample, ordered by that survey's
        /// Prioritet.
        /// </summary>
        public IEnumerable<KregIndividProv> GetIndividProvForEjAdditivaSmammansattaUndersokningar(KregFiske kregFiske)
        {
            return FiskeSammansattRepo.GetAll()
                .Where(s => s.FiskeId == kregFiske.Id && s.Additiv == false)
                .Select(s => s.KregSammansattUndersokning)
                .Select(s => s.KregIndividProv)
                .OrderBy(o => o.KregSammansattUndersokning.Prioritet);
        }

        /// <summary>
        /// Compares six fields and returns the display name of each that differs, always in the
        /// order Syfte, Program, Metodik, ArtId, Gonadstatus, Aldersstruktur. For example, a plan
        /// that changed only program and art gives the Program and ArtId names in that order; an
        /// identical plan gives an empty list. Both surveys need a non-null KregIndividProv.
        /// </summary>
        public IEnumerable<string> CheckIfPlanDiffersFromMall(KregSammansattUndersokning plan, KregSammansattUndersokning mall)
        {
            var list = new List<string>();
            if (plan.SyfteId != mall.SyfteId)
            {
                list.Add(ChoiceOverlayNames.Syfte.GetDisplayName());
            }

            if (plan.ProgId != mall.ProgId)
            {
                list.Add(ChoiceOverlayNames.Program.GetDisplayName());
            }

            if (plan.KregIndividProv.MetodikId != mall.KregIndividProv.MetodikId)
            {
                list.Add(ChoiceOverlayNames.Metodik.GetDisplayName());
            }

            if (plan.KregIndividProv.ArtId != mall.KregIndividProv.ArtId)
            {
                list.Add(ChoiceOverlayNames.ArtId.GetDisplayName());
            }

            if (plan.KregIndividProv.AdwGonadstatusTypId != mall.KregIndividProv.AdwGonadstatusTypId)
            {
                list.Add(ChoiceOverlayNames.Gonadstatus.GetDisplayName());
            }

            if (plan.KregIndividProv.AldersstrukturId != mall.KregIndividProv.AldersstrukturId)
            {
                list.Add(ChoiceOverlayNames.Aldersstruktur.GetDisplayName());
            }

            return list;
        }

        /// <summary>
        /// A survey counts as linked when any of its link rows carries this fiske's Id.
        /// </summary>
        public IEnumerable<KregSammansattUndersokning> GetAllLinkedToFiske(KregFiske fiske)
        {
            return repo.GetAll()
                .Where(s => s.KregFiskeSamannasattUndersokning.Any(fsu => fsu.FiskeId == fiske.Id));
        }

        /// <summary>
        /// Sets target to Planerad, copies Namn, AdwSyfte, AdwProgram and Undersokningstyp from
        /// mall, and sets AdwPersonUpphovsrätt and AdwPersonKontrollant to null. Each reference
        /// prefers mall's already-loaded object and only falls back to a service lookup by mall's
        /// id, using DefaultValue when that id is null; the planner falls back to the session
        /// user's person. ArtId is passed without a DefaultValue fallback. target.KregIndividProv
        /// must already exist, because its fields are assigned rather than the sample being
        /// replaced.
        /// </summary>
        public void SetPlanFromMall(
            KregSammansattUndersokning target,
            KregSammansattUndersokning mall,
            AdwPerson sessionHandlerUser)
        {
            target.Status = PlannedUndersokningStatus.Planerad;
            target.Namn = mall.Namn;
            target.AdwSyfte = mall.AdwSyfte;
            target.AdwProgram = mall.AdwProgram;
            target.Undersokningstyp = mall.Undersokningstyp;
            target.AdwFiskeMall = mall.AdwFiskeMall ?? AdwFiskeMallService.Get(mall.AdwFiskeMallId ?? DefaultValue);
            target.AdwPersonUpphovsrätt = null;
            target.AdwPersonKontrollant = null;
            target.AdwPlaneratAvPerson = mall.AdwPlaneratAvPerson ?? AdwPersonService.Get(sessionHandlerUser.PersId);
            target.KregIndividProv.AdwMetodind = mall.KregIndividProv.AdwMetodind ?? AdwMetodikerService.Get(mall.KregIndividProv.MetodikId ?? DefaultValue);
            target.KregIndividProv.AdwArtbestamning = mall.KregIndividProv.AdwArtbestamning ?? AdwArtService.Get(mall.KregIndividProv.ArtId);
            target.KregIndividProv.AdwAldersstruktur = mall.KregIndividProv.AdwAldersstruktur ?? AdwAldersstrukturService.Get(mall.KregIndividProv.AldersstrukturId ?? DefaultValue);
            target.KregIndividProv.AdwGonadstatusTyp = mall.KregIndividProv.AdwGonadstatusTyp ?? AdwGonadStatusTypService.Get(mall.KregIndividProv.AdwGonadstatusTypId ?? DefaultValue);
        }

        public KregSammansattUndersokning Get(int id)
        {
            return repo.Get(id);
        }

        /// <summary>
        /// Returns the first survey carrying this KulId, or null when none does.
        /// </summary>
        public KregSammansattUndersokning GetByKulId(int kulId)
        {
            return repo.GetAll().FirstOrDefault(su => su.KulId == kulId);
        }

        /// <summary>
        /// Every comment is removed here, as when removing all unsaved plans. The comments and the
        /// sample go before the survey itself.
        /// </summary>
        public void Remove(KregSammansattUndersokning kregSammansattUndersokning)
        {
            if (CommentExists(kregSammansattUndersokning))
            {
                // Iterates over a copy of KregKommentarer so removing comments does not disturb
                // the enumeration.
                foreach (var kregKommentar in kregSammansattUndersokning.KregKommentarer.ToList())
                {
                    KregKommentarService.RemoveKommentar(kregKommentar.Id);
                }
            }
            KregIndividProvService.DeleteIndividProv(kregSammansattUndersokning.KregIndividProv);
            repo.Remove(kregSammansattUndersokning);
        }

        public void Add(KregSammansattUndersokning kregSammansattUndersokning)
        {
            repo.Add(kregSammansattUndersokning);
        }

        /// <summary>
        /// Adds each survey in turn through the repository's single Add; an empty list adds
        /// nothing.
        /// </summary>
        public void AddRange(List<KregSammansattUndersokning> kregSammansattaUndersokningar)
        {
            foreach (var sammansattUndersokning in kregSammansattaUndersokningar)
            {
                repo.Add(sammansattUndersokning);
            }
        }

        /// <summary>
        /// Builds a new survey whose references, including the sample's AdwArtbestamning,
        /// AdwMetodind, AdwAldersstruktur, AdwGonadstatusTyp and fangstyp, all come from lookups
        /// with DefaultValue. Namn is "-", Ar is the current local year and Prioritet starts at 0.
        /// Nothing is added to the repository here.
        /// </summary>
        public KregSammansattUndersokning Create(AdwPerson planeratAvPerson)
        {
            var adwMetodind = AdwMetodikerService.Get(DefaultValue);
            var aldersstruktur = AdwAldersstrukturService.Get(DefaultValue);
            var gonadstatusTyp = AdwGonadStatusTypService.Get(DefaultValue);
            var artbestamning = AdwArtService.Get(DefaultValue);
            var fangstyp = FangstypService.Get(DefaultValue);
            return new KregSammansattUndersokning
            {
                Namn = "-",
                Ar = DateTime.Now.Year,
                AdwSyfte = AdwSyfteService.Get(DefaultValue),
                AdwProgram = AdwProgramService.Get(DefaultValue),
                AdwPersonUpphovsrätt = AdwPersonService.Get(DefaultValue),
                AdwPersonKontrollant = AdwPersonService.Get(DefaultValue),
                AdwFiskeMall = AdwFiskeMallService.Get(DefaultValue),
                AdwPlaneratAvPerson = planeratAvPerson,
                KregIndividProv = KregIndividProvService.CreateIndividProv(null, artbestamning, adwMetodind, aldersstruktur, gonadstatusTyp, fangstyp),
                Prioritet = 0,
                Undersokningstyp = Undersokningstyp.Fiske
            };
        }

        public IEnumerable<KregSammansattUndersokning> GetAll()
        {
            return repo.GetAll();
        }

        /// <summary>
        /// Ascending order, so the survey with Prioritet 1 comes first.
        /// </summary>
        public IEnumerable<KregSammansattUndersokning> GetAllByPrioritet()
        {
            return repo.GetAll().OrderBy(u => u.Prioritet);
        }

        /// <summary>
        /// Moves a survey one step toward priority 1 by swapping with the survey directly above it.
        /// For example, at Prioritet 3 the survey at 2 becomes 3 and this one becomes 2. A survey
        /// already at 1 is left alone; if no survey holds the slot above, only this one's value
        /// drops.
        /// </summary>
        public void IncrementPriority(KregSammansattUndersokning kregSammansattUndersokning)
        {
            if (kregSammansattUndersokning.Prioritet == 1)
            {
                return;
            }

            var prioritetLower = repo.GetAll().FirstOrDefault(u => u.Prioritet == kregSammansattUndersokning.Prioritet - 1);
            if (prioritetLower != null)
            {
                prioritetLower.Prioritet++;
            }
            kregSammansattUndersokning.Prioritet--;
        }

        /// <summary>
        /// Mirror of IncrementPriority: moves one step away from 1, swapping with the survey at
        /// Prioritet + 1. A survey holding the highest number in the repository stays put; with a
        /// maximum of 4, a survey at 4 is unchanged while one at 2 trades places with the one at 3.
        /// </summary>
        public void DecrementPriority(KregSammansattUndersokning kregSammansattUndersokning)
        {
            if (kregSammansattUndersokning.Prioritet == repo.GetAll().Max(u => u.Prioritet))
            {
                return;
            }

            var prioritetHigher = repo.GetAll().FirstOrDefault(u => u.Prioritet == kregSammansattUndersokning.Prioritet + 1);
            if (prioritetHigher != null)
            {
                prioritetHigher.Prioritet--;
            }
            kregSammansattUndersokning.Prioritet++;
        }

        /// <summary>
        /// Comments of every Planerad survey are cleared through the comment service first; then
        /// RemoveRange takes all surveys whose Status is Planerad in one call.
        /// </summary>
        public void RemoveAllNonSaved()
        {
            RemoveKommentarerForNonSavedSammansattundersokningar();
            repo.RemoveRange(repo.GetAll().Where(FiskeIsNotSaved()));
        }

        /// <summary>
        /// Re-reads the survey by its Id; true only when the repository returns a row and that
        /// row's Id is non-zero, so a row with Id 0 reports false.
        /// </summary>
        public bool SammansattundersokningExists(KregSammansattUndersokning kregSammansattUndersokning)
        {
            var sammansattUndersokning = Get(kregSammansattUndersokning.Id);
            return sammansattUndersokning != null && sammansattUndersokning.Id != 0;
        }

        public bool CheckIfKulIdForSammansattundersokningAlreadyExists(int kulId)
        {
            return repo.GetAll().Any(f => f.KulId == kulId);
        }

        /// <summary>
        /// Adds a link row that also copies the survey's Namn, Ar and KulId at link time. Ar and
        /// KulId are read with .Value, so both must be set beforehand or an
        /// InvalidOperationException is thrown. Additiv defaults to false.
        /// </summary>
        public void LinkToFiske(KregSammansattUndersokning sammansattUndersokning, KregFiske fiske, bool additiv = false)
        {
            FiskeSammansattRepo.Add(new KregFiskeSammanasattUndersokning
            {
                KregFiske = fiske,
                KregSammansattUndersokning = sammansattUndersokning,
                SammansattUndersokningNamn = sammansattUndersokning.Namn,
                SammansattUndersokningAr = sammansattUndersokning.Ar.Value,
                SammansattUndersokningKulId = sammansattUndersokning.KulId.Value,
                Additiv = additiv
            });
        }

        public void UnlinkFromFiske(KregSammansattUndersokning sammansattUndersokning, KregFiske fiske)
        {
            var link = GetFsuLink(sammansattUndersokning, fiske);
            FiskeSammansattRepo.Remove(link);
        }

        /// <summary>
        /// Flips the link's Additiv flag and returns its new value. With no link for this pair
        /// nothing changes and false is returned, so false means either no link or a link that is
        /// now non-additive.
        /// </summary>
        public bool ToggleAdditivStatus(KregSammansattUndersokning sammansattUndersokning, KregFiske fiske)
        {
            var link = GetFsuLink(sammansattUndersokning, fiske);
            if (link == null)
            {
                return false;
            }

            link.Additiv = !link.Additiv;
            return link.Additiv;
        }

        /// <summary>
        /// Matches on the fiske id and survey id of the link row and returns the first match, or
        /// null when the pair is not linked.
        /// </summary>
        public KregFiskeSammanasattUndersokning GetFsuLink(KregSammansattUndersokning sammansattUndersokning, KregFiske fiske)
        {
            return FiskeSammansattRepo
                .GetAll()
                .FirstOrDefault(fsu => fsu.FiskeId == fiske.Id && fsu.SammansattUndersokningId == sammansattUndersokning.Id);
        }

        /// <summary>
        /// Predicate shared by the bulk removal and its comment cleanup so both select the same
        /// surveys: those whose Status is Planerad.
        /// </summary>
        private static Func<KregSammansattUndersokning, bool> FiskeIsNotSaved()
        {
            return f => f.Status == PlannedUndersokningStatus.Planerad;
        }

        public IEnumerable<KregSammansattUndersokning> GetAllNotLinkedToFiske(KregFiske fiske)
        {
            return repo.GetAll()
                .Where(s => s.KregFiskeSamannasattUndersokning.All(fsu => fsu.FiskeId != fiske.Id));
        }

        /// <summary>
        /// Runs before the RemoveRange in RemoveAllNonSaved so the comments of every Planerad
        /// survey are gone before the surveys themselves.
        /// </summary>
        private void RemoveKommentarerForNonSavedSammansattundersokningar()
        {
            var sammansattundersokningarWithoutSavedFisk = repo.GetAll().Where(FiskeIsNotSaved());
            // Materialised with ToList before any removal starts, so deleting comments cannot
            // alter the query being looped over.
            var sammansattUndersokningarWithComments = sammansattundersokningarWithoutSavedFisk.Where(CommentExists()).ToList();
            foreach (var sammansattUndersokning in sammansattUndersokningarWithComments)
            {
                // Copied so the inner loop enumerates a snapshot rather than the live comment
                // collection.
                var kregKommentarList = sammansattUndersokning.KregKommentarer.ToList();
                foreach (var kregKommentar in kregKommentarList)
                {
                    KregKommentarService.RemoveKommentar(kregKommentar.Id);
                }
            }
        }

        private static bool CommentExists(KregSammansattUndersokning kregSammansattUndersokning)
        {
            return kregSammansattUndersokning.KregKommentarer.Any();
        }

        /// <summary>
        /// Predicate form of the single-survey check above, for use inside Where.
        /// </summary>
        private static Func<KregSammansattUndersokning, bool> CommentExists()
        {
            return k => k.KregKommentarer.Any();
        }
    }
}
