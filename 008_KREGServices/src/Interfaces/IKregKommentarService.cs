/*
 * Declares lookup, creation, adding and removal of KregKommentar records. Their parents include
 * fiske, biologiskt prov, individ, individprov, omgivningsdata, sammansatt undersokning and
 * quality forms. Existence checks cover a single kommentar, a resa, a reseobservation and the
 * individer of an individprov. Bulk removal works per fiske or per sammansatt undersokning.
 */
using System.Collections.Generic;
using KREG.Common.Enums;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregKommentarService
    {
        KregKommentar GetFiskeKommentar(int fiskeId, KommentarSubTyp kommentarSubTyp);
        KregKommentar Get(int kommentarId);
        void AddKommentar(KregKommentar kommentar);
        void RemoveKommentar(int kommentarId);
        bool KommentarExists(int kommentarId);
        /// <summary>
        /// A kommentar is tied to its parent by a table name plus a parent id, and kommentarSubTyp
        /// defaults to Standard.
        /// </summary>
        KregKommentar CreateKregKommentar(string kommentar, AdwPerson adwperson, int kulId, string parentTable,
            int parentId, KommentarSubTyp kommentarSubTyp = KommentarSubTyp.Standard);

        KregKommentar GetBiologisktProvKommentar(int biologisktProvId);
        KregKommentar GetIndividKommentar(int individId);
        KregKommentar GetIndividProvKommentar(int individProvId);
        KregKommentar GetOmgivningsdataKommentar(int omgivningsDataId);
        KregKommentar GetSammansattundersokningKommentar(int samannsattundersokningId);
        KregKommentar GetFiskeKvalitetsBlankettKommentar(int fiskeId);
        KregKommentar GetSammansattUndersokningKvalitetsBlankettKommentar(int sammansattUndersokningId);
        bool KommentarExistsUnderResa(KregResa resa);
        bool KommentarExistUnderReseObs(KregReseObservation reseObs);
        bool KommentarExistsForSomeIndivid(KregIndividProv individProv);
        void RemoveAllKommentarerForFiske(KregFiske kregFiske);
        void RemoveAllKommentarerForSammansattUndersokning(KregSammansattUndersokning kregSammansattUndersokning);
        IEnumerable<KregKommentar> GetAllForUndersokning(int kulId);
    }
}
