/*
 * Shows, creates, edits and deletes the single comment attached to several kinds of record, and
 * checks whether one exists. DisplayAndEditKommentarer picks a handler by the record's runtime
 * type. Each handler looks the comment up, creates an empty one linked to the record when none
 * exists, and passes it to a shared dialog step. That step writes the new text, or removes the
 * comment when the text comes back empty. A comment counts as existing only if the service still
 * knows its id. Edits are committed through the unit of work after the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KREG.Common;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Models.DTO;
using KREG.Repository.Interfaces;
using KREG.View.Overlays;
using KREG.Services.Interfaces;
using KREG.ViewModels.Common.Interfaces;

namespace KREG.ViewModels.Common
{
    public class HandleKommentarer : IHandleKommentarer
    {
        /// <summary>
        /// Bound to the unit of work's Complete, which commits the changes made through the
        /// services.
        /// </summary>
        private readonly Func<int> UnitOfWorkComplete;
        private readonly ISessionHandler SessionHandler;
        private readonly IKregKommentarService KregKommentarService;
        private readonly IAdwPersonService AdwPersonService;
        private readonly IKregIndividService KregIndividService;



        public HandleKommentarer(
            IKregKommentarService kregKommentarService,
            IAdwPersonService adwPersonService,
            ISessionHandler sessionHandler,
            IKregIndividService kregIndividService,
            IUnitOfWork unitOfWork)
        {
            KregKommentarService = kregKommentarService;
            AdwPersonService = adwPersonService;
            SessionHandler = sessionHandler;
            KregIndividService = kregIndividService;
            UnitOfWorkComplete = unitOfWork.Complete;
        }

        /// <summary>
        /// T is unconstrained, and the case is chosen by the runtime type, so case order matters
        /// only for related types. A type with no case, or a null argument, reaches the default
        /// branch. The commit after the switch saves any comment the handler created, edited or
        /// removed.
        /// </summary>
        public void DisplayAndEditKommentarer<T>(T objectToCommentOn, KommentarSubTyp kommentarSubTyp = KommentarSubTyp.Standard)
        {
            switch (objectToCommentOn)
            {
                case KregIndividProv v:
                    DisplayAndEditIndividProvComment(v);
                    break;
                case DtoIndivid dtoIndivid:
                    DisplayAndEditIndividComment(dtoIndivid);
                    break;
                case KregFiske fiske:
                    DisplayAndEditFiskeComment(fiske, kommentarSubTyp);
                    break;
                case KregOmgivningsData kregOmgivningsData:
                    DisplayAndEditOmgivningsdataComment(kregOmgivningsData);
                    break;
                case KregBiologisktProv kregBiologisktProv:
                    DisplayAndEditBiologisktprovComment(kregBiologisktProv);
                    break;
                case KregSammansattUndersokning kregSammansattUndersokning:
                    DisplayAndEditSammansattUndersokningComment(kregSammansattUndersokning);
                    break;
                case KregKvalitetsblankettFiske kregKvalitetsblankettFiske:
                    DisplayAndEditKvalitetsBlankettFiskeComment(kregKvalitetsblankettFiske);
                    break;
                case KregKvalitetsblankettSammansattUndersokning kregKvalitetsblankettSammansattUndersokning:
                    DisplayAndEditKvalitetsBlankettSammansattUndersokningComment(
                        kregKvalitetsblankettSammansattUndersokning);
                    break;
                default:
                    throw new NotImplementedException(objectToCommentOn.ToString());
            }

            UnitOfWorkComplete();
        }

        /// <summary>
        /// Read-only: nothing is created or committed. The two Kvalitetsblankett cases look up by
        /// the id of their fiske or sammansatt undersokning, not by an id of their own, and the
        /// fiske case uses the given sub type.
        /// </summary>
        public bool KommentarExists<T>(T objectToCheckForComment, KommentarSubTyp kommentarSubTyp = KommentarSubTyp.Standard)
        {
            switch (objectToCheckForComment)
            {
                case KregIndividProv v:
                    var kregIndividProvkommentar = KregKommentarService.GetIndividProvKommentar(v.Id);
                    return CommentExists(kregIndividProvkommentar);
                case DtoIndivid dtoIndivid:
                    // Looks only at the comment of the DTO's Individ id, while editing walks all
                    // individer behind the DTO.
                    var kregIndividkommentarr = KregKommentarService.GetIndividKommentar(dtoIndivid.Individ.Id);
                    return CommentExists(kregIndividkommentarr);
                case KregFiske fiske:
                    var kregFisaekommentarr = KregKommentarService.GetFiskeKommentar(fiske.Id, kommentarSubTyp);
                    return CommentExists(kregFisaekommentarr);
                case KregOmgivningsData kregOmgivningsData:
                    var kregOmkommentarr = KregKommentarService.GetOmgivningsdataKommentar(kregOmgivningsData.Id);
                    return CommentExists(kregOmkommentarr);
                case KregBiologisktProv kregBiologisktProv:
                    var kregBiokommentarr = KregKommentarService.GetBiologisktProvKommentar(kregBiologisktProv.Id);
                    return CommentExists(kregBiokommentarr);
                case KregSammansattUndersokning kregSammansattUndersokning:
                    var kregSammkommentarr = KregKommentarService.GetSammansattundersokningKommentar(kregSammansattUndersokning.Id);
                    return CommentExists(kregSammkommentarr);
                case KregKvalitetsblankettFiske kregKvalitetsblankettFiske:
                    var kregKvKommentarr = KregKommentarService.GetFiskeKvalitetsBlankettKommentar(kregKvalitetsblankettFiske.FiskeId);
                    return CommentExists(kregKvKommentarr);
                case KregKvalitetsblankettSammansattUndersokning kregKvalitetsblankettSammansattUndersokning:
                    var kregSammkommentarrr = KregKommentarService.GetSammansattUndersokningKvalitetsBlankettKommentar(kregKvalitetsblankettSammansattUndersokning.SammansattUndersokningId);
                    return CommentExists(kregSammkommentarrr);
                default:
                    throw new NotImplementedException(objectToCheckForComment.ToString());
            }
        }

        /// <summary>
        /// Removes by id and commits at once, independent of any dialog.
        /// </summary>
        public void RemoveKommentar(KregKommentar kregKommentar)
        {
            KregKommentarService.RemoveKommentar(kregKommentar.Id);
            UnitOfWorkComplete();
        }

        private void DisplayAndEditBiologisktprovComment(KregBiologisktProv kregBiologisktProv)
        {
            var kommentar = KregKommentarService.GetBiologisktProvKommentar(kregBiologisktProv.Id);
            
            if (!CommentExists(kommentar))
            {
                // A missing comment is created with empty text, tagged with the record's type name
                // and id, and given the KulId reached through observation, trip and fiske. That
                // KulId must have a value, or .Value throws.
                kommentar = CreateKommentar(
                    kregBiologisktProv.KregReseObservation.KregResa.KregFiske.KulId.Value,
                    typeof(KregBiologisktProv).ToString(),
                    kregBiologisktProv.Id);

                // Adding it to the record's collection links the new comment to the record ahead
                // of the commit.
                kregBiologisktProv.KregKommentarer.Add(kommentar);
            }
            DisplayAndEditComment(kommentar);
        }

        private void DisplayAndEditOmgivningsdataComment(KregOmgivningsData kregOmgivningsData)
        {
            var kommentar = KregKommentarService.GetOmgivningsdataKommentar(kregOmgivningsData.Id);
            
            if (!CommentExists(kommentar))
            {
                kommentar = CreateKommentar(
                    kregOmgivningsData.KregReseObservation.KregResa.KregFiske.KulId.Value,
                    typeof(KregOmgivningsData).ToString(),
                    kregOmgivningsData.Id);

                kregOmgivningsData.KregKommentarer.Add(kommentar);
            }
            DisplayAndEditComment(kommentar);
        }

        private void DisplayAndEditFiskeComment(KregFiske kregFiske, KommentarSubTyp kommentarSubTyp)
        {
            // A fiske has one comment per sub type. Both the lookup and the creation use the given
            // sub type, so Standard comments and other sub types are kept apart.
            var kommentar = KregKommentarService.GetFiskeKommentar(kregFiske.Id, kommentarSubTyp);
            
            if (!CommentExists(kommentar))
            {
                kommentar = CreateKommentar(
                    kregFiske.KulId.Value,
                    typeof(KregFiske).ToString(),
                    kregFiske.Id,
                    kommentarSubTyp);

                kregFiske.KregKommentarer.Add(kommentar);
            }
            
            DisplayAndEditComment(kommentar, subtype : kommentarSubTyp);
        }

        private void DisplayAndEditSammansattUndersokningComment(KregSammansattUndersokning kregSammansattUndersokning)
        {
            var kommentar = KregKommentarService.GetSammansattundersokningKommentar(kregSammansattUndersokning.Id);
            
            if (!CommentExists(kommentar))
            {
                // Here the KulId is the undersokning's own, not one reached through a fiske.
                kommentar = CreateKommentar(
                    kregSammansattUndersokning.KulId.Value,
                    typeof(KregSammansattUndersokning).ToString(),
                    kregSammansattUndersokning.Id);

                kregSammansattUndersokning.KregKommentarer.Add(kommentar);
            }
            DisplayAndEditComment(kommentar);
        }

        private void DisplayAndEditIndividProvComment(KregIndividProv kregIndividProv)
        {
            var kommentar = KregKommentarService.GetIndividProvKommentar(kregIndividProv.Id);
            if (!CommentExists(kommentar))
            {
                // A prov belongs either to a fiske or to a sammansatt undersokning; when KregFiske
                // is null, the undersokning's KulId is used instead.
                var visor = kregIndividProv.KregFiske == null
                    ? kregIndividProv.KregSammansattUndersokning.KulId
                    : kregIndividProv.KregFiske.KulId;

                kommentar = CreateKommentar(
                    visor.Value,
                    typeof(KregIndividProv).ToString(),
                    kregIndividProv.Id);

                kregIndividProv.KregKommentarer.Add(kommentar);
            }

            DisplayAndEditComment(kommentar);
        }

        /// <summary>
        /// Makes sure every individ behind the DTO has a comment, then edits the first one and
        /// mirrors the result onto the additiva individer. Example: with three individer where one
        /// lacks a comment, one comment is created, the list holds three, and the first of them is
        /// shown.
        /// </summary>
        private void DisplayAndEditIndividComment(DtoIndivid dtoIndivid)
        {
            var kregInvivider = KregIndividService.GetAllIndividerForIndivid(dtoIndivid);
            var kommentarer = new List<KregKommentar>();
            
            foreach (var kregInvivid in kregInvivider)
            {
                var kommentar = KregKommentarService.GetIndividKommentar(kregInvivid.Id);
                if (!CommentExists(kommentar))
                {
                    // The same fiske-or-undersokning choice of KulId as for an individ prov, one
                    // level further down.
                    var visor = kregInvivid.KregIndividProv.KregFiske == null
                        ? kregInvivid.KregIndividProv.KregSammansattUndersokning.KulId
                        : kregInvivid.KregIndividProv.KregFiske.KulId;

                    kommentar = CreateKommentar(
                        visor.Value,
                        typeof(KregIndivid).ToString(),
                        kregInvivid.Id);

                    kregInvivid.KregKommentarer.Add(kommentar);
                }
                kommentarer.Add(kommentar);
            }
            
            // Commits the newly created comments before the dialog opens;
            // DisplayAndEditKommentarer commits again after it.
            UnitOfWorkComplete();

            // If no individer were returned, the first comment already on the DTO's Individ is
            // used; First throws InvalidOperationException if that collection is empty.
            var commentToUse = kommentarer.Count > 0
                ? kommentarer.First()
                : dtoIndivid.Individ.KregKommentarer.First();

            DisplayAndEditComment(commentToUse, dtoIndivid);
        }

        private void DisplayAndEditKvalitetsBlankettSammansattUndersokningComment(KregKvalitetsblankettSammansattUndersokning kregKvalitetsblankettSammansattUndersokning)
        {
            // Looked up by SammansattUndersokningId, which also becomes the parent id of a new
            // comment.
            var kommentar = KregKommentarService.GetSammansattUndersokningKvalitetsBlankettKommentar(
                kregKvalitetsblankettSammansattUndersokning.SammansattUndersokningId);
            
            if (!CommentExists(kommentar))
            {
                kommentar = CreateKommentar(
                    kregKvalitetsblankettSammansattUndersokning.KregSammansattUndersokning.KulId.Value,
                    typeof(KregKvalitetsblankettSammansattUndersokning).ToString(),
                    kregKvalitetsblankettSammansattUndersokning.SammansattUndersokningId);
                // This collection can be null on a blankett, so it is created before the first
                // comment is added.
                if (kregKvalitetsblankettSammansattUndersokning.KregKommentarer == null)
                {
                    kregKvalitetsblankettSammansattUndersokning.KregKommentarer = new List<KregKommentar>();
                }
                kregKvalitetsblankettSammansattUndersokning.KregKommentarer.Add(kommentar);
            }
            
            DisplayAndEditComment(kommentar);
        }

        private void DisplayAndEditKvalitetsBlankettFiskeComment(KregKvalitetsblankettFiske kregKvalitetsblankettFiske)
        {
            // Same pattern as the sammansatt blankett, keyed by FiskeId.
            var kommentar = KregKommentarService.GetFiskeKvalitetsBlankettKommentar(
                kregKvalitetsblankettFiske.FiskeId);
            
            if (!CommentExists(kommentar))
            {
                kommentar = CreateKommentar(
                    kregKvalitetsblankettFiske.KregFiske.KulId.Value,
                    typeof(KregKvalitetsblankettFiske).ToString(),
                    kregKvalitetsblankettFiske.FiskeId);
                if (kregKvalitetsblankettFiske.KregKommentarer == null)
                {
                    kregKvalitetsblankettFiske.KregKommentarer = new List<KregKommentar>();
                }
                kregKvalitetsblankettFiske.KregKommentarer.Add(kommentar);
            }
            
            DisplayAndEditComment(kommentar);
        }

        private void DisplayAndEditComment(KregKommentar kommentar, DtoIndivid dtoIndivid = null, KommentarSubTyp subtype = KommentarSubTyp.Standard)
        {
            // The overlay starts with the current text. ShowDialog blocks until the overlay
            // closes, and then GetResult gives the edited text.
            var commentOverlay = new CommentOverlay(kommentar.Kommentar) { ShowInTaskbar = false };
            commentOverlay.ShowDialog();

            var newComment = commentOverlay.GetResult();
            // A null or empty result removes the comment, so clearing the text deletes the comment
            // instead of saving an empty string.
            if (string.IsNullOrEmpty(newComment))
            {
                KregKommentarService.RemoveKommentar(kommentar.Id);
                if (!KregKommentarService.KommentarExists(kommentar.Id)) return;
                if (dtoIndivid == null) return;
                foreach (var kregIndivid in dtoIndivid.AdditivaIndivier)
                    KregKommentarService.RemoveKommentar(kregIndivid.KregKommentarer.First().Id);
            }
            else
            {
                // Non-empty text replaces the comment's text. With a DTO, the first comment of
                // each additiva individ gets the same text, and First throws if one of them has no
                // comment.
                kommentar.Kommentar = newComment;
                if (dtoIndivid == null) return;
                foreach (var kregIndivid in dtoIndivid.AdditivaIndivier)
                    kregIndivid.KregKommentarer.First().Kommentar = newComment;
            }
        }

        /// <summary>
        /// Needs both a non-null object and an id the service still knows. A comment object left
        /// over after removal counts as missing, so the callers create a fresh one.
        /// </summary>
        private bool CommentExists(KregKommentar kommentar)
        {
            return kommentar != null && KregKommentarService.KommentarExists(kommentar.Id);
        }

        /// <summary>
        /// New comments start with empty text, use the person found by the session user's PersId as
        /// author, and default to the Standard sub type; the service builds the entity itself.
        /// </summary>
        private KregKommentar CreateKommentar(int kulId, string parentTable, int parentId, KommentarSubTyp kommentarSubTyp = KommentarSubTyp.Standard)
        {
            var adwPerson = AdwPersonService.Get(SessionHandler.User.PersId);
            return KregKommentarService.CreateKregKommentar(
            string.Empty, adwPerson, kulId, parentTable, parentId, kommentarSubTyp);
        }
    }
}
