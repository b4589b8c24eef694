/*
 * Declares creation, removal and queries of KregIndivid within an individprov or a fiske. It adds
 * helpers for lopnummer, length class and weight parameters. CreateGuidForIndivid produces a Guid
 * that can be passed to both CreateIndivid and CreateAddtivaIndivider.
 */
using System;
using System.Collections.Generic;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Models.DTO;

namespace KREG.Services.Interfaces
{
    public interface IKregIndividService
    {
        IEnumerable<KregIndivid> GetAllIndividerForIndividProv(int individProvid);

        /// <summary>
        /// additiv defaults to false and individprovId to null, so a call needs only kon, batch and
        /// guid.
        /// </summary>
        KregIndivid CreateIndivid(Kon kon, KregBatch selectedBatch,
            Guid guid, bool additiv = false, int? individprovId = null);

        KregIndivid GetLatestIndivdForIndividProv(int individProvId);

        void RemoveIndivid(KregIndivid kregIndivid);
        int GetNextLopNummer(int kregIndividProvId);
        KregIndivid Get(int individId);
        IEnumerable<KregIndivid> GetAllForFiskeValidatedWithAnomaly(int fiskeId);

        IEnumerable<KregIndivid> GetAllForFiske(int fiskeId);

        IEnumerable<KregIndivid> GetAllIndividerForIndivid(DtoIndivid dtoIndivid);
        IEnumerable<KregIndivid> CreateAddtivaIndivider(IEnumerable<KregIndividProv> addtivaIndividProv, Kon kon, KregBatch kregBatch, Guid individGuid);
        Guid CreateGuidForIndivid();
        int GetLangdklassForIndivid(KregIndivid individ);
        DtoIndividProvTypWithValue GetViktParameterWithValueForIndivid(DtoIndivid dtoIndivid);

        /// <summary>
        /// Kontrollera att alla måste ha vikter finns möjlighet att läggas in
        /// </summary>
        /// <param name="dtoIndivid"></param>
        /// <returns></returns>
        bool HasAllWeigtProvtyperValueForIndivid(DtoIndivid dtoIndivid);
        bool DoesTotalLangdValueExistsForIndivid(KregIndivid individ);
    }
}
