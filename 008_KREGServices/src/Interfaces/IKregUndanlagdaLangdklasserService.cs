/*
 * Declares the contract for reading and changing KregUndanlagdaLangdklasser records. Records are
 * addressed either by id or by resa, art, langdklass and observation ids, and the contract also
 * offers count and maximum-langdklass queries scoped to a resa or a fiske.
 */
using KREG.Common.Enums;
using KREG.DataLayer;
using KREG.Models;
using KREG.Repository;
using System;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IKregUndanlagdaLangdklasserService
    {
        KregUndanlagdaLangdklasser Get(Int32 id);
        void Remove(Int32 id);
        /// <summary>
        /// Increment takes an UndanlagdaLangdklasserEnhet but DecrementUndalagdLangdklass does not,
        /// so callers supply the unit only when adding.
        /// </summary>
        void IncrementUndanlagdLangdklass(Int32 resaId, Int32 artId, Int32 langdklass, UndanlagdaLangdklasserEnhet enhet, int obsId);
        void DecrementUndalagdLangdklass(Int32 resaId, Int32 artId, Int32 langdklass, Int32 obsId);
        void ClearAllDataForBiologisktProv(Int32 artId, Int32 observationId, Int32 resaId);

        /// <summary>
        /// The resa-scoped and observation-scoped counts and the maximum return Int32?, so an
        /// implementation can report no result, while the two fiske-only counts below return plain
        /// Int32.
        /// </summary>
        Int32? GetAntalForLangdklassAndResa(Int32 langdklass, Int32 resaId, Int32 artId, Boolean covertMMtoCm);
        Int32? GetAntalForIntervallAndResa(Int32 minLangdklass, Int32 maxLangdklass, Int32 resaId, Int32 artId, Boolean covertMMtoCm);
        Int32? GetMaxLangdklassForResaAndArt(Int32 resaId, Int32 artId);
        Int32? GetAntalForLangdklassFiskeAndObersvation(Int32 langdklass, Int32 fiskeId, Int32 observationId, Int32 artId, Boolean covertMMtoCm);
        Int32 GetAntalForLangdklassAndFiske(Int32 langdklass, Int32 fiskeId, Int32 artId, Boolean covertMMtoCm);
        Int32 GetAntalForIntervallAndFiske(Int32 minLangdklass, Int32 maxLangdklass, Int32 fiskeId, Int32 artId, Boolean covertMMtoCm);
        IEnumerable<KregUndanlagdaLangdklasser> GetAllForFiskeAndArt(Int32 fiskeId, Int32 artId);
        IEnumerable<KregUndanlagdaLangdklasser> GetAllForResa(KregResa resa);
    }
}
