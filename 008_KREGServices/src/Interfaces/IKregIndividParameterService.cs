/*
 * Declares checks, reads, creation and updates of an individ's parameter values, keyed by
 * IndividProvTyp. Values are nullable decimals, so a parameter may hold no value.
 */
using System.Collections.Generic;
using KREG.Common.Enums;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregIndividParameterService
    {
        bool CheckIfProvtypValueExistsForIndivid(KregIndivid kregIndivid, IndividProvTyp individProvTyp);

        decimal? GetValueForParametertypAndIndivid(KregIndivid kregIndivid, IndividProvTyp individProvTyp);

        KregIndividParametrar CreateParameterForParametertypAndIndivid(KregIndivid kregIndivid,
            IndividProvTyp individProvTyp, decimal? parameterVarde);

        /// <summary>
        /// Works on a list of KregIndividParametrar supplied by the caller, not on an individ.
        /// </summary>
        void UpdateValueForParametertypAndIndivid(IEnumerable<KregIndividParametrar> individParameterList, IndividProvTyp individProvTyp, decimal? newParameterVarde);
    }
}
