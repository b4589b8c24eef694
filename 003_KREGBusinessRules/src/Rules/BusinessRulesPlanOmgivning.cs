/*
 * Validates surroundings data. ValidateOmgivning takes the list of chosen KregOmgivningsLista
 * entries and always runs B007, which fails when the list is empty. It runs B008 only on a
 * non-empty list. B008 requires that each observation type present in the list has an entry for
 * both CollectionOpportunity.Laggning and Vittjning. The single-entry validators,
 * KregOmgivningsVegetation (B036), KregOmgivningsSubstrat (B037), KregOmgivningsStorning (B038)
 * and KregOmgivningsRedskapSkada (B039), return one Error result per failed field and an empty
 * list when the entry passes. Each result takes its rule id from its method's BusinessRules
 * attribute through GetRule.
 */
using KREG.BusinessRules.Common;
using KREG.Common.Enums;
using KREG.Models;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace KREG.BusinessRules.Rules
{
    public class BusinessRulesPlanOmgivning
    {
        public static IEnumerable<ValidationResult> ValidateOmgivning(IEnumerable<KregOmgivningsLista> observationsPunkter)
        {
            // Materialised once so the same list is tested and passed on without enumerating the
            // source again; a null source throws here.
            var listOfpoints = observationsPunkter.ToList();

            // The B007 result always comes first in the returned list.
            var omgivningsValidationResultList = new List<ValidationResult> { IsObervationTypeChoosen(listOfpoints) };

            // B008 is skipped for an empty list, where B007 has already failed; run there, it
            // would add a success result beside that failure.
            if (listOfpoints.Any())
            {
                omgivningsValidationResultList.AddRange(CheckObservationParameterChoosen(listOfpoints));
            }

            return omgivningsValidationResultList;
        }

        [BusinessRules("B007")]
        public static ValidationResult IsObervationTypeChoosen(IEnumerable<KregOmgivningsLista> observationsPunkter)
        {
            var rule = GetRule(MethodBase.GetCurrentMethod());

            // The null branch only matters for direct callers, since ValidateOmgivning has already
            // called ToList.
            if (observationsPunkter != null && observationsPunkter.Any())
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.Obersvationsparametrar,
                    Succeeded = true,
                    ValidationSeverity = ValidationSeverity.Advise,
                    Rule = rule
                };
            }

            return new ValidationResult
            {
                Title = BusinessRulesTitles.Obersvationsparametrar,
                Message = BusinessRulesMessages.NoOmgDataParamChoosen,
                Succeeded = false,
                ValidationSeverity = ValidationSeverity.Error,
                Rule = rule
            };
        }
        
        [BusinessRules("B008")]
        public static IEnumerable<ValidationResult> CheckObservationParameterChoosen(IEnumerable<KregOmgivningsLista> observationsPunkter)
        {
            var observationsPunkterList = observationsPunkter.ToList();

            var rule = GetRule(MethodBase.GetCurrentMethod());

            var validationResultList = new List<ValidationResult>();

            // Each observation type is checked only if at least one entry has it. A list holding
            // just RepresentativPunkt entries raises nothing for Observation. RepresentativPunkt
            // errors come before Observation errors.
            if (observationsPunkterList.Any(o => o.ObservationType == ObservationType.RepresentativPunkt))
            {
                CheckParametersForRepresentativPunkt(observationsPunkterList, rule, validationResultList);
            }

            if (observationsPunkterList.Any(o => o.ObservationType == ObservationType.Observation))
            {
                CheckParametersForObservation(observationsPunkterList, rule, validationResultList);
            } 

            // Any error replaces the success result, so the caller gets either all failures or a
            // single Advise success, never both. A list where no entry has either of the two types
            // also passes.
            if (validationResultList.Any())
            {
                return validationResultList;
            }

            var validationResult = new ValidationResult
            {
                Title = BusinessRulesTitles.Observationsparameter,
                Succeeded = true,
                ValidationSeverity = ValidationSeverity.Advise,
                Rule = rule
            };

            validationResultList.Add(validationResult);

            return validationResultList;
        }

        [BusinessRules("B036")]
        public static IEnumerable<ValidationResult> ValidateOmgivningsVegetation(KregOmgivningsVegetation kregOmgivningsVegetation, ICollection<KregOmgivningsVegetation> kregOmgivningsVegetationList)
        {
            // All checks below run, so one entry can yield up to three results, in the order
            // AdwVegetationArt, Tackningsgrad, duplicate.
            var rule = GetRule(MethodBase.GetCurrentMethod());

            var vegetationValidationResultList = new List<ValidationResult>();

            if (kregOmgivningsVegetation.AdwVegetationArt == null)
            {
                vegetationValidationResultList.Add(new ValidationResult
                {
                    Title = BusinessRulesTitles.Vegetation,
                    Message = BusinessRulesMessages.NoVegetationArtChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = rule
                });
            }

            // A Tackningsgrad of 0 counts as not chosen.
            if (kregOmgivningsVegetation.Tackningsgrad == 0)
            {
                vegetationValidationResultList.Add(new ValidationResult
                {
                    Title = BusinessRulesTitles.Vegetation,
                    Message = BusinessRulesMessages.NoTackningsgradChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = rule
                });
            }

            // The duplicate check reports under the B036 id passed in, not an id of its own.
            vegetationValidationResultList.AddRange(CheckForDuplicateArtAndTyp(kregOmgivningsVegetation, kregOmgivningsVegetationList, rule));

            return vegetationValidationResultList;
        }

        /// <summary>
        /// The duplicate branch of B036, on its own for BussinesRulesRegisterOmgivning, which
        /// checks a new vegetation entry when it is added at registration.
        /// </summary>
        internal static IEnumerable<ValidationResult> CheckForDuplicateArtAndTyp(KregOmgivningsVegetation kregOmgivningsVegetation, ICollection<KregOmgivningsVegetation> kregOmgivningsVegetationList, string rule)
        {
            var vegetationValidationResultList = new List<ValidationResult>();

            // A duplicate is the same species with the same coverage type. The null check guards
            // the Namn lookup in the message, and AdwVegetationTackningTyp may be null there.
            if (kregOmgivningsVegetationList.Any(w => w.AdwVegetationArt == kregOmgivningsVegetation.AdwVegetationArt && w.AdwVegetationTackningTyp == kregOmgivningsVegetation.AdwVegetationTackningTyp) && kregOmgivningsVegetation.AdwVegetationArt != null)
            {
                // Two entries with the same AdwVegetationArt and both AdwVegetationTackningTyp
                // null count as duplicates; the message then gets null as the type name.
                vegetationValidationResultList.Add(new ValidationResult
                {
                    Title = BusinessRulesTitles.Vegetation,
                    Message = BusinessRulesMessages.ArtWithTypeAlreadyExists(kregOmgivningsVegetation.AdwVegetationArt.Namn, kregOmgivningsVegetation.AdwVegetationTackningTyp?.Namn),
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = rule
                });
            }

            return vegetationValidationResultList;
        }

        [BusinessRules("B037")]
        public static IEnumerable<ValidationResult> ValidateOmgivningsSubstrat(KregOmgivningsSubstrat kregOmgSubstrat)
        {
            // Both checks run independently, so an entry with no SubstratTyp and Tackningsgrad 0
            // yields two results.
            var rule = GetRule(MethodBase.GetCurrentMethod());

            var substratValidationResultList = new List<ValidationResult>();

            if (kregOmgSubstrat.SubstratTyp == null)
            {
                substratValidationResultList.Add(new ValidationResult
                {
                    Title = BusinessRulesTitles.Substrat,
                    Message = BusinessRulesMessages.NoSubstratTypChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = rule
                });
            }

            // Tackningsgrad 0 counts as not chosen, as in B036.
            if (kregOmgSubstrat.Tackningsgrad == 0)
            {
                substratValidationResultList.Add(new ValidationResult
                {
                    Title = BusinessRulesTitles.Substrat,
                    Message = BusinessRulesMessages.NoTackningsgradChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = rule
                });
            }

            return substratValidationResultList;
        }

        [BusinessRules("B038")]
        public static IEnumerable<ValidationResult> ValidateOmgivningsStorning(KregOmgivningsStorning kregOmgivningsStorning)
        {
            // An empty list means the entry passes; each failed field adds its own result.
            var rule = GetRule(MethodBase.GetCurrentMethod());

            var storningValidationResultList = new List<ValidationResult>();

            if (kregOmgivningsStorning.AdwStorningstyp == null)
            {
                storningValidationResultList.Add(new ValidationResult
                {
                    Title = BusinessRulesTitles.Storning,
                    Message = BusinessRulesMessages.NoStorningstypChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = rule
                });
            }

            // A missing AwdRedskapsdetalj is accepted only when HelaRedskapet is set. No detail
            // with HelaRedskapet false gives an error; with it true there is none.
            if (kregOmgivningsStorning.AwdRedskapsdetalj == null && !kregOmgivningsStorning.HelaRedskapet)
            {
                storningValidationResultList.Add(new ValidationResult
                {
                    Title = BusinessRulesTitles.Storning,
                    Message = BusinessRulesMessages.NoRedskapsDetaljChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = rule
                });
            }

            return storningValidationResultList;
        }

        [BusinessRules("B039")]
        public static IEnumerable<ValidationResult> ValidateOmgivningsSkada(KregOmgivningsRedskapSkada kregOmgivningsSkada)
        {
            // The three checks run independently, giving up to three Error results in the order
            // AdwOrsak, AdwRedskapsdetalj, AdwSkadetyp.
            var rule = GetRule(MethodBase.GetCurrentMethod());

            var skadaValidationResultList = new List<ValidationResult>();

            if (kregOmgivningsSkada.AdwOrsak == null)
            {
                skadaValidationResultList.Add(new ValidationResult
                {
                    Title = BusinessRulesTitles.Skada,
                    Message = BusinessRulesMessages.NoSkadaOrsakChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = rule
                });
            }

            // Uses the same HelaRedskapet exception as B038.
            if (kregOmgivningsSkada.AdwRedskapsdetalj == null && !kregOmgivningsSkada.HelaRedskapet)
            {
                skadaValidationResultList.Add(new ValidationResult
                {
                    Title = BusinessRulesTitles.Skada,
                    Message = BusinessRulesMessages.NoRedskapsDetaljChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = rule
                });
            }

            if (kregOmgivningsSkada.AdwSkadetyp == null)
            {
                skadaValidationResultList.Add(new ValidationResult
                {
                    Title = BusinessRulesTitles.Skada,
                    Message = BusinessRulesMessages.NoSkadetypChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = rule
                });
            }

            return skadaValidationResultList;
        }


        /// <summary>
        /// Takes the first BusinessRulesAttribute, inherited ones included, and throws when the
        /// method carries none.
        /// </summary>
        private static string GetRule(MethodBase method)
        {
            return ((BusinessRulesAttribute)method.GetCustomAttributes(typeof(BusinessRulesAttribute), true)[0]).Id;
        }

        /// <summary>
        /// Adds an error for each of Laggning and Vittjning that has no Observation entry, so the
        /// caller's list gains zero, one or two results. It writes into the list given instead of
        /// returning one.
        /// </summary>
        private static void CheckParametersForObservation(ICollection<KregOmgivningsLista> observationsPunkterList, string rule, ICollection<ValidationResult> validationResultList)
        {
            if (!IsParameterChoosenForObservation(observationsPunkterList, ObservationType.Observation, CollectionOpportunity.Laggning))
            {
                var validationResult = new ValidationResult
                {
                    Title = BusinessRulesTitles.Observationsparameter,
                    Message = BusinessRulesMessages.ObsLaggningParamererVald,
                    ValidationSeverity = ValidationSeverity.Error,
                    Succeeded = false,
                    Rule = rule
                };

                validationResultList.Add(validationResult);
            }

            if (!IsParameterChoosenForObservation(observationsPunkterList, ObservationType.Observation, CollectionOpportunity.Vittjning))
            {
                var validationResult = new ValidationResult
                {
                    Title = BusinessRulesTitles.Observationsparameter,
                    Message = BusinessRulesMessages.ObsVittjningParamererVald,
                    ValidationSeverity = ValidationSeverity.Error,
                    Succeeded = false,
                    Rule = rule
                };

                validationResultList.Add(validationResult);
            }
        }

        /// <summary>
        /// Runs the same two checks for RepresentativPunkt entries, each with its own message.
        /// </summary>
        private static void CheckParametersForRepresentativPunkt(ICollection<KregOmgivningsLista> observationsPunkterList, string rule, ICollection<ValidationResult> validationResultList)
        {
            if (!IsParameterChoosenForObservation(observationsPunkterList, ObservationType.RepresentativPunkt, CollectionOpportunity.Laggning))
            {
                var validationResult = new ValidationResult
                {
                    Title = BusinessRulesTitles.Observationsparameter,
                    Message = BusinessRulesMessages.RepLaggningParamererVald,
                    ValidationSeverity = ValidationSeverity.Error,
                    Succeeded = false,
                    Rule = rule
                };

                validationResultList.Add(validationResult);
            }

            if (!IsParameterChoosenForObservation(observationsPunkterList, ObservationType.RepresentativPunkt, CollectionOpportunity.Vittjning))
            {
                var validationResult = new ValidationResult
                {
                    Title = BusinessRulesTitles.Observationsparameter,
                    Message = BusinessRulesMessages.RepVittjningParamererVald,
                    ValidationSeverity = ValidationSeverity.Error,
                    Succeeded = false,
                    Rule = rule
                };

                validationResultList.Add(validationResult);
            }
        }

        private static bool IsParameterChoosenForObservation(IEnumerable<KregOmgivningsLista> observationsPunkter, ObservationType observationType, CollectionOpportunity collectionOpportunity)
        {
            // True when at least one entry has both the given type and the given collection
            // opportunity; entries matching only one of them do not count.
            return observationsPunkter.Any(o => o.ObservationType == observationType && o.CollectionOpportunity == collectionOpportunity);
        }
    }
}
