/*
 * Checks a planned fishing survey (KregFiske) one field at a time, builds default export folders
 * and checks export file names. ValidateFiske calls a fixed set of field checks and collects one
 * ValidationResult from each. It adds the length-group scale check unless the survey type is
 * Utbildning. Each check gets its rule id through GetRule, which reads the BusinessRules attribute
 * on the calling method. Each check returns either a failing result with title, message and
 * Warning or Error severity, or a passing result with OK severity. Most id checks treat null and
 * -1 alike as nothing chosen.
 */
using KREG.BusinessRules.Common;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Common.Settings;
using KREG.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace KREG.BusinessRules.Rules
{
    /// <summary>
    /// The class keeps no state of its own beyond the two constants, so the checks do not depend on
    /// one another and can be called in any order.
    /// </summary>
    public static class BusinessRulesPlanFiske
    {
        #region Constants
        /// <summary>
        /// Required ending of an export file name: CheckExportFileName compares the name's Right(5)
        /// with this five-character string using ordinal equality, so an upper-case ".JSON" ending
        /// fails.
        /// </summary>
        private const string ExportFielNameSuffix = ".json";
        /// <summary>
        /// Placeholder name that counts as no name. ValidateNameExists rejects it only when it is
        /// exact. ValidateUniquName and ValidateNameCharacters compare it after Trim, so " - "
        /// fails those two but passes ValidateNameExists.
        /// </summary>
        private const string DefaultNamn = "-";
        #endregion

        #region Methods

        /// <summary>
        /// Valideringsmetod (frågor) för planera fiske validering
        /// </summary>
        /// <param name="fiske"></param>
        /// <param name="existingNames"></param>
        public static IEnumerable<ValidationResult> ValidateFiske(KregFiske fiske, IEnumerable<AdwFiske> existingNames)
        {
            // Every check in the initializer is evaluated, in this order, whether or not an
            // earlier one failed, so the list holds 17 results here, one per check, instead of
            // stopping at the first failure.
            var result = new List<ValidationResult>()
                             {
                                 ValidateArea(fiske),
                                 ValidateSyfte(fiske.SyfteId),
                                 ValidateProgram(fiske.ProgId),
                                 ValidateRedskapstyp(fiske),
                                 ValidateRedskap(fiske),
                                 ValidateRedskapDetaljNiva(fiske),
                                 ValidateTidstyp(fiske),
                                 ValidateFisketyp(fiske),
                                 ValidateRedskapstypAgainstRedskap(fiske),
                                 ValidateUndersokningsPlan(fiske),
                                 ValidateUpphovsrattsInnehavare(fiske.UpphovsrattId),
                                 ValidateNameExists(fiske.Namn),
                                 ValidateYearExists(fiske.Ar),
                                 ValidateUniquName(fiske, existingNames),
                                 ValidateNameCharacters(fiske.Namn),
                                 ValidateYrkesfiskare(fiske),
                                 ValidateArsundersokning(fiske)
                             };
            // Utbildning surveys return the 17 results above. Every other survey type gets an 18th
            // result from the length-group scale check, so callers receive 17 or 18 results.
            if (fiske.Undersokningstyp == Undersokningstyp.Utbildning)
                return result;
            result.Add(ValidateLangdGruppsskala(fiske));
            return result;
        }

        /// <summary>
        /// Validering av Area
        /// </summary>
        /// <param name="fiske"></param>
        [BusinessRules("B010.1")]
        internal static ValidationResult ValidateArea(KregFiske fiske)
        {
            // GetCurrentMethod yields ValidateArea itself, so GetRule returns the Id of this
            // method's BusinessRules attribute. Every validator below repeats this pattern and
            // depends on carrying that attribute.
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // A missing AreaId and the value -1 both count as no area chosen. Any other value, 0
            // included, passes, since no range is checked.
            if (!fiske.AreaId.HasValue || fiske.AreaId.Value == -1)
            {
                // A missing area only produces a Warning, unlike Syfte or Program, which fail with
                // Error severity.
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.Area,
                    Message = BusinessRulesMessages.NoAreaChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = ruleDescription
                };

            }
            // Passing results set no Message, only the title, OK severity and the rule id.
            return new ValidationResult { Title = BusinessRulesTitles.Area, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = ruleDescription };
        }

        /// <summary>
        /// Validering av Syfte
        /// </summary>
        /// <param name="syfteId"></param>
        [BusinessRules("B010.2")]
        internal static ValidationResult ValidateSyfte(int? syfteId)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // Same null-or-minus-one test as the area check, applied to the bare SyfteId that
            // ValidateFiske passes in.
            if (!syfteId.HasValue || syfteId.Value == -1)
            {
                // A missing purpose is reported as an Error rather than a Warning.
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.Syfte,
                    Message = BusinessRulesMessages.NoSyfteChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = ruleDescription
                };
            }

            return new ValidationResult { Title = BusinessRulesTitles.Syfte, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = ruleDescription };
        }

        /// <summary>
        /// Validering av Program
        /// </summary>
        /// <param name="programId"></param>
        [BusinessRules("B010.3")]
        internal static ValidationResult ValidateProgram(int? programId)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // Program follows the same rule: null or -1 means nothing chosen.
            if (!programId.HasValue || programId.Value == -1)
            {
                // Like Syfte, a missing program is an Error.
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.Program,
                    Message = BusinessRulesMessages.NoProgramChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = ruleDescription
                };
            }
            return new ValidationResult { Title = BusinessRulesTitles.Program, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = ruleDescription };
        }

        /// <summary>
        /// Validering av Redskapstyp
        /// </summary>
        /// <param name="fiske"></param>
        [BusinessRules("B010.4")]
        internal static ValidationResult ValidateRedskapstyp(KregFiske fiske)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // Only RedgrundtypId is tested here. How a gear type pairs with a chosen gear is
            // checked separately by ValidateRedskapstypAgainstRedskap.
            if (!fiske.RedgrundtypId.HasValue || fiske.RedgrundtypId.Value == -1)
            {
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.Redskapstyp,
                    Message = BusinessRulesMessages.NoRedskapstypChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = ruleDescription
                };
            }
            return new ValidationResult { Title = BusinessRulesTitles.Redskapstyp, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = ruleDescription };
        }

        /// <summary>
        /// Validering av Redskap
        /// </summary>
        /// <param name="fiske"></param>
        [BusinessRules("B010.5")]
        internal static ValidationResult ValidateRedskap(KregFiske fiske)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // A missing RedId or -1 fails no matter what gear type is set.
            if (!fiske.RedId.HasValue || fiske.RedId.Value == -1)
            {
                // A missing gear is an Error here. ValidateRedskapstypAgainstRedskap reports the
                // same message at Warning level for a narrower case, so one survey can get both
                // results under the Redskap title.
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.Redskap,
                    Message = BusinessRulesMessages.NoRedskapChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = ruleDescription
                };
            }
            return new ValidationResult { Title = BusinessRulesTitles.Redskap, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = ruleDescription };
        }
        /// <summary>
        /// Validering av RedskapDetaljnivå
        /// </summary>
        /// <param name="fiske"></param>
        [BusinessRules("B010.6")]
        internal static ValidationResult ValidateRedskapDetaljNiva(KregFiske fiske)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // The detail level uses the same null-or-minus-one rule and only produces a Warning.
            if (!fiske.RedskapsdetaljnivaId.HasValue || fiske.RedskapsdetaljnivaId.Value == -1)
            {
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.RedskapDetaljNiva,
                    Message = BusinessRulesMessages.NoRedskapDetaljNivaChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = ruleDescription
                };
            }
            return new ValidationResult { Title = BusinessRulesTitles.RedskapDetaljNiva, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = ruleDescription };
        }
        /// <summary>
        /// Validering av Längdgruppsskala
        /// </summary>
        /// <param name="fiske"></param>
        [BusinessRules("B010.7")]
        internal static ValidationResult ValidateLangdGruppsskala(KregFiske fiske)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // When called through ValidateFiske this check runs only for surveys whose type is not
            // Utbildning.
            if (!fiske.LgrstdId.HasValue || fiske.LgrstdId.Value == -1)
            {
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.Längdgruppsskala,
                    Message = BusinessRulesMessages.NoLangdGruppsSkalaChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = ruleDescription
                };
            }
            return new ValidationResult { Title = BusinessRulesTitles.Längdgruppsskala, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = ruleDescription };
        }
        /// <summary>
        /// Validering av Tidstyp
        /// </summary>
        /// <param name="fiske"></param>
        [BusinessRules("B010.8")]
        internal static ValidationResult ValidateTidstyp(KregFiske fiske)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // Time type: null or -1 gives a Warning.
            if (!fiske.TidtypId.HasValue || fiske.TidtypId.Value == -1)
            {
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.Tidtyp,
                    Message = BusinessRulesMessages.NoTidstypChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = ruleDescription
                };
            }
            return new ValidationResult { Title = BusinessRulesTitles.Tidtyp, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = ruleDescription };
        }
        /// <summary>
        /// Validering av Fisketyp
        /// </summary>
        /// <param name="fiske"></param>
        [BusinessRules("B010.9")]
        internal static ValidationResult ValidateFisketyp(KregFiske fiske)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // Fishing type: null or -1 gives a Warning.
            if (!fiske.FisketypId.HasValue || fiske.FisketypId.Value == -1)
            {
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.Fisketyp,
                    Message = BusinessRulesMessages.NoFisketypChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = ruleDescription
                };
            }
            return new ValidationResult { Title = BusinessRulesTitles.Fisketyp, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = ruleDescription };
        }
        /// <summary>
        /// Validering av Undersökningsplan
        /// </summary>
        /// <param name="fiske"></param>
        [BusinessRules("B010.10")]
        internal static ValidationResult ValidateUndersokningsPlan(KregFiske fiske)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // Survey plan: null or -1 gives a Warning.
            if (!fiske.UplanId.HasValue || fiske.UplanId.Value == -1)
            {
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.Undersokningsplan,
                    Message = BusinessRulesMessages.NoUndersokningsPlanChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = ruleDescription
                };
            }
            return new ValidationResult { Title = BusinessRulesTitles.Undersokningsplan, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = ruleDescription };
        }
        /// <summary>
        /// Validering av UpphovsrattsInnehavare
        /// </summary>
        /// <param name="upphovstattsinnehavareId"></param>
        [BusinessRules("B010.11")]
        internal static ValidationResult ValidateUpphovsrattsInnehavare(int? upphovstattsinnehavareId)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            if (!upphovstattsinnehavareId.HasValue || upphovstattsinnehavareId.Value == -1)
            {
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.Upphovsrattsinnehavare,
                    Message = BusinessRulesMessages.NoUpphovsrattsInnehavareChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = ruleDescription
                };
            }
            return new ValidationResult { Title = BusinessRulesTitles.Upphovsrattsinnehavare, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = ruleDescription };
        }

        /// <summary>
        /// Validering av Gonadstatustyp
        /// </summary>
        /// <param name="adwGonadstatusTyp"></param>
        /// <param name="adwMetodind"></param>
        [BusinessRules("B010.12")]
        internal static ValidationResult ValidateGonadstatustyp(AdwGonadstatusTyp adwGonadstatusTyp, AdwMetodind adwMetodind)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // A chosen gonad status type (non-null, Id not -1) passes without looking at the
            // method. The method is only consulted when nothing is chosen.
            if (adwGonadstatusTyp == null ||
                adwGonadstatusTyp.Id == -1)
            {
                // With no method as well, nothing demands a gonad status, so the check falls
                // through to a pass.
                if (adwMetodind != null)
                {
                    // Fails only when the method's AdwIndProvtyper contain the id 73.
                    // AdwIndProvtyper must be non-null whenever adwMetodind is, because Select is
                    // called on it directly. Example: no type chosen and provtyp ids {1, 73} gives
                    // a Warning; ids {1, 2} pass.
                    if (adwMetodind.AdwIndProvtyper.Select(s => s.Id).Contains(73))
                    {
                        // The message text comes from NoGonadStatusTypChoosen applied to the
                        // method's MetodNamn.
                        return new ValidationResult()
                        {
                            Title = BusinessRulesTitles.GonadstatusTyp,
                            Message = BusinessRulesMessages.NoGonadStatusTypChoosen(adwMetodind.MetodNamn),
                            Succeeded = false,
                            ValidationSeverity = ValidationSeverity.Warning,
                            Rule = ruleDescription
                        };
                    }
                }

            }
            return new ValidationResult { Title = BusinessRulesTitles.GonadstatusTyp, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = ruleDescription };
        }

        /// <summary>
        /// Validering av Åldersstruktur 
        /// </summary>
        /// <param name="adwAldersstruktur"></param>
        /// <param name="adwMetodind"></param>
        [BusinessRules("B010.13")]
        internal static ValidationResult ValidateAldersstrukturSkala(AdwAldersstruktur adwAldersstruktur, AdwMetodind adwMetodind)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // Same shape as the gonad status check: a chosen age structure (non-null,
            // AldersstrukturId not -1) passes at once.
            if (adwAldersstruktur == null ||
                adwAldersstruktur.AldersstrukturId == -1)
            {
                // Without a method there is nothing to require an age structure, so the check
                // passes.
                if (adwMetodind != null)
                {
                    // Fails only when the method's provtyper include the id 72, so no structure
                    // plus ids {72} warns while ids {73} pass here. AdwIndProvtyper must be
                    // non-null when adwMetodind is.
                    if (adwMetodind.AdwIndProvtyper.Select(s => s.Id).Contains(72))
                    {
                        // The message is built from MetodNamn through
                        // NoAldersstrukturSkalaChoosen.
                        return new ValidationResult()
                        {
                            Title = BusinessRulesTitles.AldersstrukturSkala,
                            Message = BusinessRulesMessages.NoAldersstrukturSkalaChoosen(adwMetodind.MetodNamn),
                            Succeeded = false,
                            ValidationSeverity = ValidationSeverity.Warning,
                            Rule = ruleDescription
                        };
                    }
                }

            }
            return new ValidationResult { Title = BusinessRulesTitles.AldersstrukturSkala, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = ruleDescription };
        }

        /// <summary>
        /// Validering av Metodik
        /// </summary>
        /// <param name="adwMetodind"></param>
        [BusinessRules("B010.14")]
        internal static ValidationResult ValidateMetodik(AdwMetodind adwMetodind)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // Unlike the two checks above, a null method fails here rather than passing, as does a
            // method whose Id is -1.
            if (adwMetodind == null || adwMetodind.Id == -1)
            {
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.Metodik,
                    Message = BusinessRulesMessages.NoMetodikChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = ruleDescription
                };
            }
            return new ValidationResult { Title = BusinessRulesTitles.Metodik, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = ruleDescription };
        }
        /// <summary>
        /// Validering av Kontrollant
        /// </summary>
        /// <param name="kontrollantId"></param>
        [BusinessRules("B010.15")]
        internal static ValidationResult ValidateKontrollant(int? kontrollantId)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // The controller id follows the null-or-minus-one rule.
            if (!kontrollantId.HasValue || kontrollantId.Value == -1)
            {
                // A missing controller is reported as an Error.
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.Kontrollant,
                    Message = BusinessRulesMessages.NoKontrollantChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = ruleDescription
                };
            }
            return new ValidationResult { Title = BusinessRulesTitles.Kontrollant, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = ruleDescription };
        }

        /// <summary>
        /// Validering av Yrkesfiskare
        /// </summary>
        [BusinessRules("B010.16")]
        private static ValidationResult ValidateYrkesfiskare(KregFiske fiske)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // Fails when the AdwPersonYrkesfiskare reference is null, whatever the id, or when the
            // id is -1. A null id becomes 0 through GetValueOrDefault, so a person with a null id
            // passes. Example: person set and id 5 passes; person set and id -1 fails; person null
            // and id 5 fails.
            if (fiske.AdwPersonYrkesfiskare == null ||
                fiske.AdwPersonYrkesfiskareId.GetValueOrDefault() == -1)
            {
                // A missing professional fisher is an Error.
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.Yrkesfiskare,
                    Message = BusinessRulesMessages.NoYrkesfiskareChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = ruleDescription
                };

            }
            return new ValidationResult { Title = BusinessRulesTitles.Yrkesfiskare, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = ruleDescription };
        }

        /// <summary>
        /// Validering av Redskapstyp mot valt Redskap
        /// </summary>
        /// <param name="fiske"></param>
        [BusinessRules("B010.17")]
        internal static ValidationResult ValidateRedskapstypAgainstRedskap(KregFiske fiske)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // Only one combination fails: RedgrundtypId present and equal to -1 while RedId is
            // null or -1. A null RedgrundtypId, or any other gear type, passes whatever RedId
            // holds. Example: type -1 and gear null warns; type null and gear null passes here,
            // though ValidateRedskap still reports an Error.
            if (fiske.RedgrundtypId.HasValue)
            {
                if (fiske.RedgrundtypId.Value == -1)
                {
                    if (!fiske.RedId.HasValue || fiske.RedId.Value == -1)
                    {
                        return new ValidationResult()
                        {
                            Title = BusinessRulesTitles.Redskap,
                            Message = BusinessRulesMessages.NoRedskapChoosen,
                            Succeeded = false,
                            ValidationSeverity = ValidationSeverity.Warning,
                            Rule = ruleDescription
                        };
                    }
                }

            }

            // The passing result uses the Redskap title, the same as ValidateRedskap.
            return new ValidationResult { Title = BusinessRulesTitles.Redskap, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = ruleDescription };
        }

        /// <summary>
        /// Validering av relationen Fiske - Årsundersökning
        /// </summary>
        /// <param name="fiske"></param>
        [BusinessRules("B010.18")]
        internal static ValidationResult ValidateArsundersokning(KregFiske fiske)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // A survey without a linked annual survey id, or with -1, gets a Warning.
            if (!fiske.ArsundersokningId.HasValue || fiske.ArsundersokningId.Value == -1)
            {
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.Arsundersokning,
                    Message = BusinessRulesMessages.NoArsundersokningChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = ruleDescription
                };
            }
            return new ValidationResult { Title = BusinessRulesTitles.Arsundersokning, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = ruleDescription };
        }

        /// <summary>
        /// Validering av Namn för planerad undersökning
        /// </summary>
        /// <param name="namn"></param>
        [BusinessRules("B012.1")]
        internal static ValidationResult ValidateNameExists(string namn)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // Compares the raw string without trimming, so a whitespace-only name or " - " passes
            // this check. The trimmed comparisons in ValidateUniquName and ValidateNameCharacters
            // then catch " - ".
            if (namn == null || namn == DefaultNamn || namn == string.Empty)
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.Name,
                    Message = BusinessRulesMessages.NoNameChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = ruleDescription
                };
            return new ValidationResult { Title = BusinessRulesTitles.Name, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = ruleDescription };
        }
        /// <summary>
        /// Validering av att namn för planerad undersökning inte finns sedan tidigare
        /// </summary>
        /// <param name="fiske"></param>
        /// <param name="existingNames"></param>
        [BusinessRules("B012.2")]
        internal static ValidationResult ValidateUniquName(KregFiske fiske, IEnumerable<AdwFiske> existingNames)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // A clash needs one existing AdwFiske that matches the new survey on trimmed name,
            // year and area all at once. The name match uses case-sensitive ordinal ==, so "Lake"
            // and "lake" do not clash. The placeholder name fails even without a match. fiske.Namn
            // and every FiskeNamn must be non-null, because Trim is called on them. Example: an
            // existing " Lake " in the same year and area 3 blocks "Lake" in area 3, but not in
            // area 4.
            if (existingNames.Any(e => e.FiskeNamn.Trim() == fiske.Namn.Trim() && e.FiskeAr == fiske.Ar &&
                                       e.AreaId == fiske.AreaId) || fiske.Namn.Trim() == DefaultNamn)
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.UniqeName,
                    Message = BusinessRulesMessages.UniqueName,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = ruleDescription
                };
            return new ValidationResult()
            {
                Title = BusinessRulesTitles.UniqeName,
                Succeeded = true,
                ValidationSeverity = ValidationSeverity.OK,
                Rule = ruleDescription
            };
        }
        /// <summary>
        /// Validering av att namn för planerad undersökning innehåller giltiga tecken 
        /// </summary>
        /// <param name="namn"></param>
        [BusinessRules("B012.3")]
        internal static ValidationResult ValidateNameCharacters(string namn)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // Fails when CheckForInvalidCharacters returns true or when the trimmed name equals
            // the placeholder. namn must be non-null for the Trim call.
            if (namn.CheckForInvalidCharacters() || namn.Trim() == DefaultNamn)
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.NameAllowedChars,
                    Message = BusinessRulesMessages.InvalidName,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = ruleDescription
                };
            return new ValidationResult()
            {
                Title = BusinessRulesTitles.NameAllowedChars,
                Succeeded = true,
                ValidationSeverity = ValidationSeverity.OK,
                Rule = ruleDescription
            };
        }
        /// <summary>
        /// Validering av att År för planerad undersökning finns
        /// </summary>
        /// <param name="year"></param>
        [BusinessRules("B013")]
        internal static ValidationResult ValidateYearExists(int? year)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // Only null and 0 count as missing. Unlike the id checks, -1 or any other number
            // passes, since no range is checked.
            if (!year.HasValue || year == 0)
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.Year,
                    Message = BusinessRulesMessages.NoYearChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = ruleDescription
                };
            return new ValidationResult()
            {
                Title = BusinessRulesTitles.Year,
                Succeeded = true,
                ValidationSeverity = ValidationSeverity.OK,
                Rule = ruleDescription
            };
        }

        /// <summary>
        /// Validering av filnamn för export av planerad undersökning
        /// </summary>
        [BusinessRules("B014")]
        public static ValidationResult ValidateExportFileName(string fileName)
        {
            var ruleDescription = GetRule(MethodBase.GetCurrentMethod());
            // A null or empty name fails before the pattern check is reached. Any failure is
            // reported as an Error.
            if (string.IsNullOrEmpty(fileName) ||
                CheckExportFileName(fileName) == false)
            {
                return new ValidationResult()
                {
                    Title = BusinessRulesTitles.ExportTitle,
                    Message = BusinessRulesMessages.InvalidExportFileName,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = ruleDescription
                };
            }

            return new ValidationResult()
            {
                Title = BusinessRulesTitles.ExportTitle,
                Succeeded = true,
                ValidationSeverity = ValidationSeverity.OK,
                Rule = ruleDescription
            };
        }

        /// <summary>
        /// Skapar en sökväg till kommande export
        /// </summary>
        [BusinessRules("B025")]
        public static string GetDefaultPathForExportedFiske()
        {
            // A new KregSettings is created on each call, and the configured folder for planned
            // surveys is taken from it.
            var kregSettings = new KregSettings();
            var defaultPath = kregSettings.DefaultPathPlaneradeFisken;
            var rv = new StringBuilder();
            rv.Append(defaultPath);
            // A backslash is always appended, so a configured path that already ends in one gives
            // a doubled separator.
            rv.Append("\\");

            // The current local year from DateTime.Now becomes the last segment, so the result
            // changes when the year turns. Nothing here creates the folder.
            rv.Append(DateTime.Now.Year.ToString());
            return rv.ToString();

        }

        /// <summary>
        /// Built the same way as GetDefaultPathForExportedFiske: configured folder, a backslash,
        /// then the current year. The only difference is that it reads
        /// DefaultPathPlaneradSammansattUndersokning.
        /// </summary>
        [BusinessRules("B025.1")]
        public static string GetDefaultPathForExportedSammansattUndersokning()
        {
            var kregSettings = new KregSettings();
            var defaultPath = kregSettings.DefaultPathPlaneradSammansattUndersokning;
            var rv = new StringBuilder();
            rv.Append(defaultPath);
            rv.Append("\\");

            rv.Append(DateTime.Now.Year.ToString());
            return rv.ToString();

        }

        /// <summary>
        /// Applies the name pattern for ValidateExportFileName and returns true only when every
        /// part matches.
        /// </summary>
        private static bool CheckExportFileName(string fileName)
        {
            // Rejects null or empty names, names shorter than 20 characters, and names whose
            // Right(5) is not the suffix. The length floor keeps the substring calls below within
            // the string.
            if (string.IsNullOrEmpty(fileName) || fileName.Length < 20 || fileName.Right(5) != ExportFielNameSuffix)
                return false;

            // The first six characters must pass IsNumeric, and Right(15).Left(10) picks the ten
            // characters just before the five-character suffix, which must pass IsDate. Example:
            // in a 30-character name, characters 1 to 6 are tested as a number and 16 to 25 as a
            // date.
            return fileName.Left(6).IsNumeric() && fileName.Right(15).Left(10).IsDate();
        }

        /// <summary>
        /// Hämtar en beskrivning av den aktuella business rule:n
        /// </summary>
        /// <param name="method"></param>
        private static string GetRule(MethodBase method)
        {
            // Returns the Id of the first BusinessRulesAttribute on the given method. If the
            // method lacks the attribute, the array is empty and the [0] index throws
            // IndexOutOfRangeException, so each validator must keep its attribute. Calling
            // GetCurrentMethod inside each validator is what ties the id to that validator.
            return ((BusinessRulesAttribute)method.GetCustomAttributes(typeof(BusinessRulesAttribute), true)[0]).Id;
        }
        #endregion
    }
}
