/*
 * Validates a combined survey (sammansatt undersökning) by running a fixed series of checks and
 * collecting their results in call order. It reuses the fishing-plan checks from
 * BusinessRulesPlanFiske and the individual-sample species check from BusinessRulesPlanIndivid.
 */
using System.Collections.Generic;
using KREG.BusinessRules.Common;
using KREG.Models;

namespace KREG.BusinessRules.Rules
{
    public static class BusinessRulesPlanSammansattundersokning
    {
        /// <summary>
        /// Always returns eleven results in a fixed order, passing or not, so callers can match
        /// entries by position. KregIndividProv is dereferenced from the gonad-status check onward
        /// and must not be null.
        /// </summary>
        public static IEnumerable<ValidationResult> ValidateSammansattUndersokning(KregSammansattUndersokning kregSammansattUndersokning)
        {
            var result = new List<ValidationResult>();

            result.Add(BusinessRulesPlanFiske.ValidateSyfte(kregSammansattUndersokning.SyfteId));
            result.Add(BusinessRulesPlanFiske.ValidateProgram(kregSammansattUndersokning.ProgId));
            result.Add(BusinessRulesPlanFiske.ValidateUpphovsrattsInnehavare(kregSammansattUndersokning.UpphovsrattId));
            result.Add(BusinessRulesPlanFiske.ValidateKontrollant(kregSammansattUndersokning.AdwPersonKontrollantId));


            result.Add(BusinessRulesPlanFiske.ValidateNameExists(kregSammansattUndersokning.Namn));

            result.Add(BusinessRulesPlanFiske.ValidateYearExists(kregSammansattUndersokning.Ar));

            // The name is checked twice: first that it exists, then which characters it uses.
            result.Add(BusinessRulesPlanFiske.ValidateNameCharacters(kregSammansattUndersokning.Namn));

            // The survey has a single individual sample, so it is wrapped in a one-item list to
            // fit CheckArtChoosen, which takes a collection.
            result.Add(BusinessRulesPlanIndivid.CheckArtChoosen(new List<KregIndividProv> { kregSammansattUndersokning.KregIndividProv }));

            // The gonad-status and age-structure checks both receive the sample's method
            // (AdwMetodind), so they are judged against the chosen method.
            result.Add(BusinessRulesPlanFiske.ValidateGonadstatustyp(kregSammansattUndersokning.KregIndividProv.AdwGonadstatusTyp, kregSammansattUndersokning.KregIndividProv.AdwMetodind));
            result.Add(BusinessRulesPlanFiske.ValidateAldersstrukturSkala(kregSammansattUndersokning.KregIndividProv.AdwAldersstruktur, kregSammansattUndersokning.KregIndividProv.AdwMetodind));
            result.Add(BusinessRulesPlanFiske.ValidateMetodik(kregSammansattUndersokning.KregIndividProv.AdwMetodind));

            return result;
        }
    }
}
