/*
 * Manages KregFiske records stored through a repository: deleting them together with their
 * comments, building plans from a template (mall), and lookups. Every deletion path removes each
 * comment through KregKommentarService before the record that owns it. Status drives bulk work:
 * Planned counts as not saved and Saved as saved, and private predicate factories supply these
 * filters to LINQ queries over repo.GetAll. SetPlanFromMall builds a plan from a template,
 * ClearFiskePlan resets one, and CheckIfPlanDiffersFromMall compares a plan back against its
 * template, naming the fields and child lists that no longer match.
 */
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.DataLayer;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class KregFiskeService : IKregFiskeService
    {
        private readonly IRepository<KregFiske> repo;
        /// <summary>
        /// Deletes comments by id; the removal paths call it for each comment before the owning
        /// record is removed.
        /// </summary>
        private readonly IKregKommentarService KregKommentarService;
        /// <summary>
        /// Used only by SetPlanFromMall, to look up the session user's person when the template
        /// names no planner.
        /// </summary>
        private readonly IAdwPersonService AdwPersonService;

        public KregFiskeService(IRepository<KregFiske> kregFiskeRepo, IKregKommentarService kregKommentarService, IAdwPersonService adwPersonService)
        {
            repo = kregFiskeRepo;
            this.KregKommentarService = kregKommentarService;
            this.AdwPersonService = adwPersonService;
        }

        public KregFiske Get(int id)
        {
            return repo.Get(id);
        }

        /// <summary>
        /// All comments are removed before the record itself. The record is expected to exist,
        /// since a missing id fails on the null record.
        /// </summary>
        public void Remove(int id)
        {
            var fiske = Get(id);
            if (CommentExists(fiske))
            {
                // ToList copies the comments, so the loop runs over a snapshot that any change
                // RemoveKommentar makes to the record's collection cannot disturb.
                foreach (var kommentar in fiske.KregKommentarer.ToList())
                {
                    KregKommentarService.RemoveKommentar(kommentar.Id);
                }
            }
            repo.Remove(fiske);
        }

        /// <summary>
        /// True only when Get returns a record whose Id is nonzero; a null result and an Id of 0
        /// both count as missing.
        /// </summary>
        public bool FiskeExists(int id)
        {
            var fiske = Get(id);
            return fiske != null && fiske.Id != 0;
        }

        /// <summary>
        /// Deletes every Planned record after deleting their comments; Saved records and any other
        /// status are left untouched.
        /// </summary>
        public void RemoveAllNonSaved()
        {
            RemoveKommentarerForNonSavedFisken();
            // GetAll is queried afresh here, after the comment removals have run.
            repo.RemoveRange(repo.GetAll().Where(FiskeIsNotSaved()));
        }

        /// <summary>
        /// Comments go first for both groups, then records: Planned ones, then Saved ones. A record
        /// whose status is neither Planned nor Saved keeps its comments and stays.
        /// </summary>
        public void RemoveAll()
        {
            RemoveKommentarerForNonSavedFisken();
            RemoveKommentarerForSavedFisken();
            repo.RemoveRange(repo.GetAll().Where(FiskeIsNotSaved()));
            repo.RemoveRange(repo.GetAll().Where(FiskeIsSaved()));
        }

        /// <summary>
        /// Returns every record not in Planned status, copied into a list so later repository
        /// changes don't alter the result.
        /// </summary>
        public IEnumerable<KregFiske> GetAllSavedOrImportedFisken()
        {
            return repo.GetAll().Where(f => f.Status != PlannedUndersokningStatus.Planned).ToList();
        }

        /// <summary>
        /// If Get yields null for the id, this throws NullReferenceException.
        /// </summary>
        public string GetIdentityStr(int id)
        {

            return Get(id).FiskeIdentifiering;
        }

        public void Add(KregFiske fiske)
        {
            repo.Add(fiske);
        }

        public void Clear()
        {
            repo.Clear();
        }

        /// <summary>
        /// Matches records with at least one link row whose SammansattUndersokningId equals the
        /// argument's Id; a null argument makes the lambda throw once the query is evaluated.
        /// </summary>
        public IEnumerable<KregFiske> GetAllLinkedToSammansattUndersokning(KregSammansattUndersokning kregSammansattUndersokning)
        {
            var kregFiskelist = repo.GetAll().Where(s => s.KregFiskeSamannasattUndersokning.Any(f => f.SammansattUndersokningId == kregSammansattUndersokning.Id)).ToList();

            // The returned query is not materialized, so it runs against the repository each time
            // the caller enumerates it.
            return repo.GetAll().Where(s => s.KregFiskeSamannasattUndersokning.Any(f => f.SammansattUndersokningId == kregSammansattUndersokning.Id));
        }

        /// <summary>
        /// Returns display names or messages for what differs, in the order checked; an empty list
        /// means plan and mall agree on every compared item. Scalars are compared by id or flag, so
        /// a template AreaId of 5 against a plan AreaId of 7 adds the Area display name.
        /// </summary>
        public IEnumerable<string> CheckIfPlanDiffersFromMall(KregFiske plan, KregFiske mall)
        {
            var changes = new List<string>();
            if (plan.AreaId != mall.AreaId)
            {
                changes.Add(ChoiceOverlayNames.Area.GetDisplayName());
            }
            if (plan.SyfteId != mall.SyfteId)
            {
                changes.Add(ChoiceOverlayNames.Syfte.GetDisplayName());
            }
            if (plan.RedId != mall.RedId)
            {
                changes.Add(ChoiceOverlayNames.Redskap.GetDisplayName());
            }
            if (plan.RedgrundtypId != mall.RedgrundtypId)
            {
                changes.Add(ChoiceOverlayNames.Redskapsgrundtyp.GetDisplayName());
            }
            if (plan.RedskapsdetaljnivaId != mall.RedskapsdetaljnivaId)
            {
                changes.Add(ChoiceOverlayNames.Redskapsdetaljniva.GetDisplayName());
            }
            if (plan.LgrstdId != mall.LgrstdId)
            {
                changes.Add(ChoiceOverlayNames.Langdstandard.GetDisplayName());
            }
            if (plan.ProgId != mall.ProgId)
            {
                changes.Add(ChoiceOverlayNames.Program.GetDisplayName());
            }
            if (plan.FisketypId != mall.FisketypId)
            {
                changes.Add(ChoiceOverlayNames.Fisketyp.GetDisplayName());
            }
            if (plan.TidtypId != mall.TidtypId)
            {
                changes.Add(ChoiceOverlayNames.Tidtyp.GetDisplayName());
            }
            if (plan.UplanId != mall.UplanId)
            {
                changes.Add(ChoiceOverlayNames.Undersokningsplan.GetDisplayName());
            }
            if (plan.ArsundersokningId != mall.ArsundersokningId)
            {
                changes.Add(ChoiceOverlayNames.Undersökningstyp.GetDisplayName());
            }
            if (plan.Sjukkontroll != mall.Sjukkontroll)
            {
                changes.Add("Sjukkontroll");
            }
            if (plan.Redskapsskada != mall.Redskapsskada)
            {
                changes.Add("Kontrollera Redskapsskada");
            }
            if (plan.Storning != mall.Storning)
            {
                changes.Add("Kontrollera Störning");
            }
            if (plan.UpprepadeProv != mall.UpprepadeProv)
            {
                changes.Add("Upprepade provtagningar");
            }
            if (plan.Vegetation != mall.Vegetation)
            {
                changes.Add("Vegetation");
            }
            if (plan.Substrat != mall.Substrat)
            {
                changes.Add("Substrat");
            }
            // Child lists are checked only for template entries missing from the plan; extra plan
            // entries are not reported. Example: mall observations Nr 1 and 2 against plan Nr 1
            // and 3 add the message because 2 is absent, while plan Nr 1, 2 and 3 adds nothing.
            if (mall.KregObservationer.Any(obs =>
                plan.KregObservationer.All(o => o.Nr != obs.Nr)))
            {
                changes.Add("Planerade observationer har tagits bort.");
            }
            // A template sample counts as kept only if some plan sample matches all four ids
            // (method, species, age structure, gonad status), so changing any one of them reads as
            // removed or changed.
            if (mall.KregIndividProver.Any(indProv =>
                !plan.KregIndividProver.Any(i =>
                    i.MetodikId == indProv.MetodikId && i.ArtId == indProv.ArtId &&
                    i.AldersstrukturId == indProv.AldersstrukturId &&
                    i.AdwGonadstatusTypId == indProv.AdwGonadstatusTypId)))
            {
                changes.Add("Planerade individprov har tagits bort eller ändrats.");
            }
            // Environmental rows match only when data type id, collection opportunity and
            // observation type are all equal.
            if (mall.KregOmgivningsLista.Any(omgData =>
                !plan.KregOmgivningsLista.Any(o => o.OmgivningsDataTypId == omgData.OmgivningsDataTypId && o.CollectionOpportunity == omgData.CollectionOpportunity && o.ObservationType == omgData.ObservationType)))
            {
                changes.Add("Planerade omgivningsdata har tagits bort.");
            }

            return changes;
        }

        public void SetPlanFromMall(KregFiske target, KregFiske mall, AdwPerson sessionHandlerUser)
        {
            target.Status = PlannedUndersokningStatus.Planned;
            target.Namn = mall.Namn;
            target.AdwArea = mall.AdwArea;
            target.AdwSyfte = mall.AdwSyfte;
            target.AdwRedskap = mall.AdwRedskap;
            target.AdwRedskapsgrundtyp = mall.AdwRedskapsgrundtyp;
            target.AdwRedskapsdetaljniva = mall.AdwRedskapsdetaljniva;
            target.AdwLangdstandard = mall.AdwLangdstandard;
            target.AdwProgram = mall.AdwProgram;
            target.AdwFisketyp = mall.AdwFisketyp;
            target.AdwTidtyp = mall.AdwTidtyp;
            target.AdwUndersokplan = mall.AdwUndersokplan;
            target.Undersokningstyp = mall.Undersokningstyp;
            target.AdwArsUndersokning = mall.AdwArsUndersokning;
            target.AdwPersonUpphovsrätt = null;
            target.AdwPersonKontrollant = null;
            // Falls back to the session user's person only when the template has no planner;
            // because ?? short-circuits, sessionHandlerUser is dereferenced only in that case.
            target.AdwPlaneratAvPerson = mall.AdwPlaneratAvPerson ?? AdwPersonService.Get(sessionHandlerUser.PersId);
            target.Sjukkontroll = mall.Sjukkontroll;
            target.Redskapsskada = mall.Redskapsskada;
            target.Storning = mall.Storning;
            target.UpprepadeProv = mall.UpprepadeProv;
            target.Vegetation = mall.Vegetation;
            target.Substrat = mall.Substrat;

            // Children are rebuilt as new objects holding selected fields, so target gets its own
            // rows instead of sharing the template's. They are appended to any existing children,
            // so repeated calls without ClearFiskePlan in between add duplicates.
            foreach (var o in mall.KregObservationer)
            {
                var obs = new KregObservation
                {
                    StnId = o.StnId,
                    Namn = o.Namn,
                    Nr = o.Nr,
                    LongitudGradMinut = o.LongitudGradMinut,
                    LatitudGradMinut = o.LatitudGradMinut,
                    LatitudDecimalGrader = o.LatitudDecimalGrader,
                    LongitudDecimalGrader = o.LongitudDecimalGrader,
                    AdwFangstomrade = o.AdwFangstomrade,
                    ReprPunkt = o.ReprPunkt
                };
                target.KregObservationer.Add(obs);
            }

            foreach (var i in mall.KregIndividProver)
            {
                var prov = new KregIndividProv
                {
                    AdwMetodind = i.AdwMetodind,
                    AdwArtbestamning = i.AdwArtbestamning,
                    AdwAldersstruktur = i.AdwAldersstruktur,
                    AdwGonadstatusTyp = i.AdwGonadstatusTyp
                };

                target.KregIndividProver.Add(prov);
            }

            foreach (var o in mall.KregOmgivningsLista)
            {
                var omg = new KregOmgivningsLista()
                {
                    OmgivningsDataTypId = o.OmgivningsDataTypId,
                    CollectionOpportunity = o.CollectionOpportunity,
                    ObservationType = o.ObservationType
                };
                target.KregOmgivningsLista.Add(omg);
            }
        }

        /// <summary>
        /// Puts the record back into an empty Planned state: references set to null, flags set to
        /// false and all three child lists emptied.
        /// </summary>
        public void ClearFiskePlan(KregFiske fiske)
        {
            fiske.Status = PlannedUndersokningStatus.Planned;
            fiske.Namn = null;
            fiske.AdwArea = null;
            fiske.AdwSyfte = null;
            fiske.AdwRedskap = null;
            fiske.AdwRedskapsgrundtyp = null;
            fiske.AdwRedskapsdetaljniva = null;
            fiske.AdwLangdstandard = null;
            fiske.AdwProgram = null;
            fiske.AdwFisketyp = null;
            fiske.AdwTidtyp = null;
            fiske.AdwUndersokplan = null;
            fiske.AdwArsUndersokning = null;
            fiske.AdwPersonUpphovsrätt = null;
            fiske.AdwPersonKontrollant = null;
            fiske.Sjukkontroll = false;
            fiske.Redskapsskada = false;
            fiske.Storning = false;
            fiske.UpprepadeProv = false;
            fiske.Vegetation = false;
            fiske.Substrat = false;
            fiske.KregObservationer.Clear();
            fiske.KregIndividProver.Clear();
            fiske.KregOmgivningsLista.Clear();
        }

        /// <summary>
        /// Dereferences the fetched record directly, so a null result from repo.Get throws.
        /// </summary>
        public AdwLangdstandard GetLangdstandard(int fiskeId)
        {
            return repo.Get(fiskeId).AdwLangdstandard;
        }

        /// <summary>
        /// A null FangstUtanVikt reads as false.
        /// </summary>
        public bool GetFangstUtanVikt(int fiskeId)
        {
            return repo.Get(fiskeId).FangstUtanVikt.GetValueOrDefault();
        }

        /// <summary>
        /// False whenever KulId is null. Otherwise true if any stored record has the same KulId;
        /// records are not excluded by Id, so a stored copy of fiske itself also counts.
        /// </summary>
        public bool CheckIfKulIdForFiskeAlreadyExists(KregFiske fiske)
        {
            return fiske.KulId != null && repo.GetAll().Any(f => f.KulId == fiske.KulId);
        }

        /// <summary>
        /// Null-safe check used by Remove; a null collection counts as having no comments.
        /// </summary>
        private static bool CommentExists(KregFiske fiske)
        {
            return fiske.KregKommentarer != null && fiske.KregKommentarer.Count > 0;
        }

        /// <summary>
        /// Both the record list and each comment list are copied with ToList before looping, so
        /// removals cannot disturb an enumeration in progress.
        /// </summary>
        private void RemoveKommentarerForNonSavedFisken()
        {
            foreach (var f in repo.GetAll().Where(FiskeIsNotSaved()).Where(CommentExists()).ToList())
            {
                foreach (var kommentar in f.KregKommentarer.ToList())
                {
                    KregKommentarService.RemoveKommentar(kommentar.Id);
                }
            }
        }

        /// <summary>
        /// Same steps as the Planned variant, but for Saved records; RemoveAll runs it after that
        /// one.
        /// </summary>
        private void RemoveKommentarerForSavedFisken()
        {
            foreach (var f in repo.GetAll().Where(FiskeIsSaved()).Where(CommentExists()).ToList())
            {
                foreach (var kommentar in f.KregKommentarer.ToList())
                {
                    KregKommentarService.RemoveKommentar(kommentar.Id);
                }
            }
        }

        /// <summary>
        /// Expects KregKommentarer to be non-null, since Any throws on a null source; used only in
        /// the bulk removal queries.
        /// </summary>
        private static Func<KregFiske, bool> CommentExists()
        {
            return k => k.KregKommentarer.Any();
        }

        /// <summary>
        /// These two status predicates cover only Planned and Saved, so a record with any other
        /// status matches neither and escapes both bulk removals.
        /// </summary>
        private static Func<KregFiske, bool> FiskeIsNotSaved()
        {
            return f => f.Status == PlannedUndersokningStatus.Planned;
        }

        private static Func<KregFiske, bool> FiskeIsSaved()
        {
            return f => f.Status == PlannedUndersokningStatus.Saved;
        }
    }
}
