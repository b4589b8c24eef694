/*
 * Static business rules for registering fishing trips, biological samples and individual fish
 * measurements. Each rule method carries a BusinessRules id, reads it back through GetRule and
 * stamps it on every result it returns. Trip validation runs four field checks and runs the
 * duplicate check only after all four pass. Biological sample validation compares a recorded
 * weight with one summed from the species length-weight factors. Individual validation fans out to
 * many per-field checks; the fish's values are looked up by parameter type id in
 * KregIndividParametrar, and most checks run only when a sample type is both requested and part of
 * the method's own sample types.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using KREG.BusinessRules.Common;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;

namespace KREG.BusinessRules.Rules
{
    /// <summary>
    /// Has no fields and every member is static, so the rules share no state between calls; order
    /// matters only inside the composite validators such as ValidateResa and ValidateIndivid, which
    /// fix the sequence of their checks.
    /// </summary>
    public class BusinessRulesRegisterFiske
    {
        /// <summary>
        /// Validate Resa
        /// </summary>
        /// <param name="kregResa">KregResa</param>
        /// <param name="allResorForFiske">All resor for Fiske</param>
        /// <param name="fiske">Fiske</param>
        [BusinessRules("B015")]
        public static IEnumerable<ValidationResult> ValidateResa(KregResa kregResa, IEnumerable<KregResa> allResorForFiske, KregFiske fiske)
        {
            // The four field checks run in this order and each adds exactly one result, so a
            // rejected trip yields four entries and an accepted one five. A null kregResa gets
            // past these calls because each check tests for null before reading the trip.
            IList<ValidationResult> result = new List<ValidationResult>
            {
                ValidateFältansvarig(kregResa),
                ValidateDatum(kregResa, fiske),
                ValidateFångstområde(kregResa),
                ValidateRedskap(kregResa)
            };

            // check if previous valdations is ok, then validate duplicate
            if (result.All(a => a.Succeeded))
            {
                // The gating also keeps IsResaDuplicate away from null objects: it reads
                // kregResa.AdwFangstomrade and kregResa.AdwRedskap, which the Fångstområde and
                // Redskap checks have just confirmed are non-null.
                result.Add(ValidateDuplicate(kregResa, allResorForFiske));
            }

            // Callers tell the individual outcomes apart by the Rule id on each result, B015.1 to
            // B015.5, rather than by their position in the list.
            return result;
        }

        /// <summary>
        /// Validate Range
        /// </summary>
        /// <param name="valueToCheck">Value to check</param>
        /// <param name="minValue">Minimum Value</param>
        /// <param name="maxValue">Maximum Value</param>
        [BusinessRules("B016")]
        public static ValidationResult ValidateRange(decimal valueToCheck, decimal? minValue, decimal? maxValue)
        {
            // GetRule reads the id from this method's own BusinessRules attribute, so every result
            // below reports B016; a method without the attribute would throw from the index inside
            // GetRule.
            var rule = GetRule(MethodBase.GetCurrentMethod());

            // Comparing a decimal with a null decimal? gives false, so a null minValue switches
            // off the lower bound, and minValue.Value below is read only when the comparison held
            // and the bound therefore exists. Example: value 4 with min 5 fails here, and the
            // message gets 5, formatted in the current culture, in place of the {value}
            // placeholder.
            if (valueToCheck < minValue)
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.ValidateDecimalRange,
                    Message = BusinessRulesMessages.ValueToLow.Replace("{value}", minValue.Value.ToString(CultureInfo.CurrentCulture)),
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = rule
                };
            }

            // Tested only after the lower bound, so a value that is both below min and above max
            // reports the low message. Both bounds are inclusive: a value equal to maxValue
            // passes, and a null maxValue switches this check off.
            if (valueToCheck > maxValue)
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.ValidateDecimalRange,
                    Message = BusinessRulesMessages.ValueToHigh.Replace("{value}", maxValue.Value.ToString(CultureInfo.CurrentCulture)),
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = rule
                };
            }

            // Success carries Info severity and leaves Title and Message unset; the two failure
            // branches above use Warning.
            return new ValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Picks one weight for the fish by a fixed priority: Totalvikt, then SomatiskaVikt,
        /// SomatiskVikt2 and SomatiskVikt3; Flada is never a candidate. Only the first of these
        /// types that appears in individProvTyperList is read, so if Totalvikt is listed but the
        /// fish has no Totalvikt parameter the result is null even when a somatic weight is stored.
        /// The result is also null when none of the four types is listed.
        /// </summary>
        [BusinessRules("B028")]
        public static decimal? GetViktToUse(KregIndivid individ, IEnumerable<AdwIndProvtyp> individProvTyperList)
        {
            decimal? viktToUse = null;
            // Materialised once because the list is searched up to four times below.
            var providtyper = individProvTyperList.ToList();

            // FirstOrDefault yields the matching entry or null, and Contains of that entry is then
            // true for a match (or when the list itself holds a null element), so the test amounts
            // to asking whether the type is listed.
            if (providtyper.Contains(providtyper.FirstOrDefault(p => p.Id.Equals((int)IndividProvTyp.Totalvikt))))
            {
                // The parameter has to match both the type id and this fish's Id; the
                // null-conditional turns a missing parameter into a null weight instead of an
                // exception.
                viktToUse = individ.KregIndividParametrar.FirstOrDefault(i => i.ParameterTypId.Equals((int)IndividProvTyp.Totalvikt) && i.IndividId.Equals(individ.Id))?.ParameterTypVarde;
            }
            else if (providtyper.Contains(providtyper.FirstOrDefault(p => p.Id.Equals((int)IndividProvTyp.SomatiskaVikt))))
            {
                viktToUse = individ.KregIndividParametrar.FirstOrDefault(i => i.ParameterTypId.Equals((int)IndividProvTyp.SomatiskaVikt) && i.IndividId.Equals(individ.Id))?.ParameterTypVarde;
            }
            else if (providtyper.Contains(providtyper.FirstOrDefault(p => p.Id.Equals((int)IndividProvTyp.SomatiskVikt2))))
            {
                viktToUse = individ.KregIndividParametrar.FirstOrDefault(i => i.ParameterTypId.Equals((int)IndividProvTyp.SomatiskVikt2) && i.IndividId.Equals(individ.Id))?.ParameterTypVarde;
            }
            else if (providtyper.Contains(providtyper.FirstOrDefault(p => p.Id.Equals((int)IndividProvTyp.SomatiskVikt3))))
            {
                viktToUse = individ.KregIndividParametrar.FirstOrDefault(i => i.ParameterTypId.Equals((int)IndividProvTyp.SomatiskVikt3) && i.IndividId.Equals(individ.Id))?.ParameterTypVarde;
            }

            return viktToUse;
        }

        /// <summary>
        /// Validate Redskap
        /// </summary>
        /// <param name="kregResa">KregResa</param>
        /// <returns></returns>
        [BusinessRules("B015.1")]
        private static ValidationResult ValidateRedskap(KregResa kregResa)
        {
            // Fails with a Warning when the trip is null, has no gear object, or the gear's
            // Redskap text is null or empty; only presence is tested, not which gear was chosen.
            var rule = GetRule(MethodBase.GetCurrentMethod());

            if (kregResa?.AdwRedskap == null || string.IsNullOrEmpty(kregResa.AdwRedskap.Redskap))
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.ValidateResaInformation,
                    Message = BusinessRulesMessages.NoRedskapChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = rule
                };
            }

            return new ValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validate Fångstområde
        /// </summary>
        /// <param name="kregResa">KregResa</param>
        /// <returns></returns>
        [BusinessRules("B015.2")]
        private static ValidationResult ValidateFångstområde(KregResa kregResa)
        {
            // Same shape as the gear check: the trip, its catch area object and the area's
            // FangomrNamn must all be present, otherwise a Warning with NoFångstområdeChoosen is
            // returned.
            var rule = GetRule(MethodBase.GetCurrentMethod());

            if (kregResa?.AdwFangstomrade == null || string.IsNullOrEmpty(kregResa.AdwFangstomrade.FangomrNamn))
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.ValidateResaInformation,
                    Message = BusinessRulesMessages.NoFångstområdeChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = rule
                };
            }

            return new ValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validate Datum
        /// </summary>
        /// <param name="kregResa">KregResa</param>
        /// <param name="fiske">KregFiske</param>
        /// <returns></returns>
        [BusinessRules("B015.3")]
        private static ValidationResult ValidateDatum(KregResa kregResa, KregFiske fiske)
        {
            // A Datum still at the DateTime default counts as unset, so it fails before the year
            // comparison; a null trip fails here too. A non-null fiske is needed only once a real
            // date is present.
            var rule = GetRule(MethodBase.GetCurrentMethod());

            if (kregResa == null || kregResa.Datum == default(DateTime))
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.ValidateResaInformation,
                    Message = BusinessRulesMessages.NoDatumChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = rule
                };
            }

            // Only the calendar year is compared with fiske.Ar; month and day are free, so any
            // date inside the planned year passes.
            if (kregResa.Datum.Year != fiske.Ar)
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.ValidateResaInformation,
                    Message = BusinessRulesMessages.DatumDontMachPlan,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = rule
                };
            }

            return new ValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validate Fältansvarig
        /// </summary>
        /// <param name="kregResa">KregResa</param>
        /// <returns></returns>
        [BusinessRules("B015.4")]
        private static ValidationResult ValidateFältansvarig(KregResa kregResa)
        {
            // Requires a field manager object whose FullstandigtNamn is neither null nor empty; a
            // null trip fails here as well.
            var rule = GetRule(MethodBase.GetCurrentMethod());

            if (kregResa?.FaltAnsvarig == null || string.IsNullOrEmpty(kregResa.FaltAnsvarig.FullstandigtNamn))
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.ValidateResaInformation,
                    Message = BusinessRulesMessages.NoFältansvarigChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = rule
                };
            }

            return new ValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validate Duplicate
        /// </summary>
        /// <param name="kregResa">KregResa</param>
        /// <param name="allResorForFiske">Alla resor som finns för fisket</param>
        /// <returns></returns>
        [BusinessRules("B015.5")]
        private static ValidationResult ValidateDuplicate(KregResa kregResa, IEnumerable<KregResa> allResorForFiske)
        {
            // Turns IsResaDuplicate's answer into a result; it is called only from ValidateResa
            // after every field check has succeeded.
            var rule = GetRule(MethodBase.GetCurrentMethod());

            if (IsResaDuplicate(kregResa, allResorForFiske))
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.ValidateResaInformation,
                    Message = BusinessRulesMessages.DuplicateResa,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = rule
                };
            }

            return new ValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validate BiologisktProv
        /// </summary>
        /// <param name="biologisktProv"></param>
        /// <param name="lgstrd"></param>
        /// <param name="fangstWithoutWeight"></param>
        /// <param name="fangstViktIGram"></param>
        /// <param name="totalAntal"></param>
        [BusinessRules("B019")]
        public static ValidationResult ValidateBiologisktProv(KregBiologisktProv biologisktProv, LangdstandardUnit lgstrd, bool fangstWithoutWeight, bool fangstViktIGram, int? totalAntal = null)
        {
            // The id read here is B019; when the sample is handed to ValidateStickProv, that
            // method reads its own attribute, so its results carry B019.1 instead.
            var rule = GetRule(MethodBase.GetCurrentMethod());
            // The unit label is used only in the anomaly message and follows the same flag that
            // decides whether the calculated weight is scaled up.
            var weightUnit = fangstViktIGram ? "g" : "kg";

            // Starts as a success and is mutated on failure, so the non-stickprov return paths all
            // hand back this one object with its Title already set.
            var result = new ValidationResult()
            {
                Title = BusinessRulesTitles.ValidateBiologisktProv,
                Message = string.Empty,
                Succeeded = true,
                ValidationSeverity = ValidationSeverity.Info,
                Rule = rule
            };

            // A catch without weight skips every check below, the stickprov checks included, and
            // reports success.
            if (fangstWithoutWeight)
            {
                return result; // skip validation if there is no weight on the fish
            }

            // A Stickprov of exactly 1 routes to the subsample checks and bypasses the
            // length-weight comparison entirely; null or any other value continues below.
            if (biologisktProv.Stickprov.HasValue && biologisktProv.Stickprov == 1)
            {
                return ValidateStickProv(biologisktProv, fangstViktIGram, totalAntal);
            }

            // Both factors come from the sample's species determination, so AdwArtbestamning has
            // to be loaded before this method is called.
            var alpha = biologisktProv.AdwArtbestamning.ArtbestFaktora;
            var beta = biologisktProv.AdwArtbestamning.ArtbestFaktorb;

            if (alpha.HasValue && beta.HasValue)
            {
                // Sums a predicted weight over every length class and fish count; see
                // CalculateBioprovWeight for how each class contributes.
                var calculatedWeight = CalculateBioprovWeight(biologisktProv, alpha, beta, lgstrd);

                // calculation returns kgs and we need gram if fangstViktIGram
                if (fangstViktIGram)
                {
                    // Scaling by 1000 keeps the prediction in the same unit as the recorded
                    // weight, which the flag says is in grams.
                    calculatedWeight *= 1000;
                }

                // A Stickprov of 1 has already returned, so Totalvikt is chosen here only for
                // other positive values; null, zero or negative Stickprov picks Provvikt, because
                // a lifted comparison with null gives false.
                var actualWeight = biologisktProv.Stickprov > 0 ? biologisktProv.Totalvikt : biologisktProv.Provvikt;

                // Special case when fishing methods "provfiske med krok och lina", "övrigt med lina och krok" and "bottengarn" is choosen,
                // where number of fish registrated are based on damaged (fasthakad) individ. The user will then be told to choose individ
                // counting. Calculation of bioprov is not made until user chooses individ counting.
                if (CheckIfBioProvHasSkadaButNoLk(biologisktProv, actualWeight))
                {
                    // Returned unchanged, so such a sample reports success until the user chooses
                    // individual counting and length classes exist.
                    return result;
                }

                // Reached when there is no weight and the damage exception above did not apply,
                // for example when length classes exist but the chosen weight field is empty.
                if (!actualWeight.HasValue)
                {
                    result.Succeeded = false;
                    result.Message = BusinessRulesMessages.CantValidateBioProv;
                    result.ValidationSeverity = ValidationSeverity.Warning;
                    return result;
                }

                // A 30 percent band around the prediction; the 30 passed to the message states the
                // same tolerance as the 0.3 here, so the two must change together. Example:
                // predicted 2.0, actual 2.8 lies above 2.6 and fails; actual 1.5 lies inside 1.4
                // to 2.6 and passes. With no length classes but a recorded weight the prediction
                // is 0, so any positive weight is flagged.
                if (CheckIfActualWeightIsOutOfTolerance((double)actualWeight.Value, calculatedWeight, 0.3))
                {
                    result.Succeeded = false;
                    result.Message = BusinessRulesMessages.WeightAnomaly(actualWeight.Value, (decimal)calculatedWeight, 30, weightUnit);
                    // Unlike the other failures in this method, a weight outside the band is
                    // reported with Error severity rather than Warning.
                    result.ValidationSeverity = ValidationSeverity.Error;
                    return result;
                }
            }
            else
            {
                // Either factor missing means no prediction can be made; this branch does not
                // return early but falls through to the shared return of the mutated result.
                result.Succeeded = false;
                result.Message = BusinessRulesMessages.FaktorAAndFaktorBIsMissing;
                result.ValidationSeverity = ValidationSeverity.Warning;
            }

            return result;
        }

        /// <summary>
        /// Checks a subsample, meaning Stickprov equal to 1: at least one of Totalvikt or
        /// Totalantal must be set, Totalvikt may not be below Provvikt, and Totalantal may not be
        /// below the caller's totalAntal. Only the first failing check is reported. For any other
        /// Stickprov value, null included, it returns success without testing anything.
        /// </summary>
        [BusinessRules("B019.1")]
        public static ValidationResult ValidateStickProv(KregBiologisktProv biologisktProv, bool fangstViktIGram, int? totalAntal = null)
        {
            var rule = GetRule(MethodBase.GetCurrentMethod());
            var weightUnit = fangstViktIGram ? "g" : "kg";

            var result = new ValidationResult()
            {
                Title = BusinessRulesTitles.ValidateBiologisktProv,
                Message = string.Empty,
                Succeeded = true,
                ValidationSeverity = ValidationSeverity.Info,
                Rule = rule
            };

            // Value.Equals(1) picks out the same samples as the Stickprov == 1 test in
            // ValidateBiologisktProv, so both methods agree on what a subsample is.
            var bioProvIsStickprov = biologisktProv.Stickprov.HasValue && biologisktProv.Stickprov.Value.Equals(1);
            if (bioProvIsStickprov)
            {
                // A subsample with neither total weight nor total count cannot be checked at all
                // and gets CantValidateBioProv.
                if (!biologisktProv.Totalvikt.HasValue && !biologisktProv.Totalantal.HasValue)
                {
                    result.Succeeded = false;
                    result.Message = BusinessRulesMessages.CantValidateBioProv;
                    result.ValidationSeverity = ValidationSeverity.Warning;
                    return result;
                }
            }

            if (bioProvIsStickprov)
            {
                // Both weights must be present for this check. Example: Totalvikt 5 with Provvikt
                // 8 fails; equal weights pass.
                if (biologisktProv.Totalvikt.HasValue && biologisktProv.Provvikt.HasValue && biologisktProv.Totalvikt < biologisktProv.Provvikt)
                {
                    result.Succeeded = false;
                    result.Message = BusinessRulesMessages.WeightAnomalyStickProv(biologisktProv.Totalvikt, biologisktProv.Provvikt, weightUnit);
                    result.ValidationSeverity = ValidationSeverity.Warning;
                    return result;
                }
                // A null totalAntal makes the lifted comparison false, so without a
                // caller-supplied count this check never fails. Example: Totalantal 10 with
                // totalAntal 12 fails; 12 or more passes.
                if (biologisktProv.Totalantal.HasValue && biologisktProv.Totalantal < totalAntal)
                {
                    result.Succeeded = false;
                    result.Message = BusinessRulesMessages.NumberOfAnomalyStickProv(biologisktProv.Totalantal, totalAntal);
                    result.ValidationSeverity = ValidationSeverity.Warning;
                    return result;
                }
            }

            return result;
        }

        /// <summary>
        /// B022: Calculate weight of fish.
        /// </summary>
        /// <param name="length">The length of the fish</param>
        /// <param name="faktorA">Faktor A is the weight ratio parameter.</param>
        /// <param name="faktorB">Faktor B is the species specific "power" parameter of the weight-length relationship.</param>
        [BusinessRules("B022")]
        public static double CalculateWeight(double length, double faktorA, double faktorB)
        {
            // Computes faktorA times ten to the minus six times length raised to faktorB. Example:
            // length 30, faktorA 10 and faktorB 3 give 10 × 0.000001 × 27000 = 0.27. A length or
            // faktorA of 0 yields 0, which the weight validators treat as no prediction.
            return faktorA * Math.Pow(10, -6) * Math.Pow(length, faktorB);
        }

        /// <summary>
        /// B023: Går igenom samtliga indivdata och ger resultat samt anledning om indivdata upppfyller reglerna som finns
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        /// <param name="antalUndanlagdaForLangdklass">Antal fiskar som är undanlagda för den specifika längdklassen.</param>
        /// <param name="adwArtvikt"><see cref="AdwArtvikt"/> som ska användas för att validera totalvikten.</param>
        /// <param name="isKonsfordelning">Ska köns- och åldersfördelning användas?</param>
        /// <param name="individProvTyper"></param>
        [BusinessRules("B023")]
        public static IEnumerable<IndividValidationResult> ValidateIndivid(IList<AdwIndProvtyp> provtyperToValidate, KregIndivid individ, int? antalUndanlagdaForLangdklass, AdwArtvikt adwArtvikt, bool isKonsfordelning, IList<AdwIndProvtyp> individProvTyper)
        {
            // Each check below contributes at least one result, success or failure, so the list
            // holds at least 23 entries; the two weight checks can add several failures each. All
            // checks run even after one fails, and this order fixes the order of the results.
            var validationResultList = new List<IndividValidationResult>();

            // A missing Totalvikt is reported here, while ValidateVikt's total-weight branch
            // returns silently for the same fish, so the two checks do not both complain about it.
            validationResultList.AddRange(ValidateViktExists(provtyperToValidate, individ, isKonsfordelning, individProvTyper));
            validationResultList.Add(ValidateLangdExists(individ));
            validationResultList.AddRange(ValidateVikt(provtyperToValidate, individ, adwArtvikt, isKonsfordelning));
            validationResultList.Add(ValidateLangdValue(individ));
            // The sex check applies regardless of isKonsfordelning; the age structure, set-aside
            // count and gonad checks apply to every fish when it is false but only to males when
            // it is true.
            validationResultList.Add(ValidateKonExists(provtyperToValidate, individ, isKonsfordelning));
            validationResultList.Add(ValidateAldersstrukturExists(provtyperToValidate, individ, isKonsfordelning));
            validationResultList.Add(ValidateUndanlagdaLangdklasserExists(individ, antalUndanlagdaForLangdklass, isKonsfordelning));
            validationResultList.Add(ValidateGonadStatusExists(provtyperToValidate, individ, isKonsfordelning));
            // From here on each check applies only when its provtyp is both requested in
            // provtyperToValidate and part of the method's AdwIndProvtyper, and none of them
            // depends on sex.
            validationResultList.Add(ValidateParsitForekomst(provtyperToValidate, individ));
            validationResultList.Add(ValidateMuskelSparad(provtyperToValidate, individ));
            validationResultList.Add(ValidateLeverSparad(provtyperToValidate, individ));
            validationResultList.Add(ValidateMagsackSparad(provtyperToValidate, individ));
            // The range checks from Fetthalt onward let a missing value pass; only a recorded
            // value outside its inclusive bounds fails.
            validationResultList.Add(ValidateFetthalt(provtyperToValidate, individ));
            validationResultList.Add(ValidateGonadvikt(provtyperToValidate, individ));
            validationResultList.Add(ValidateLevervikt(provtyperToValidate, individ));
            validationResultList.Add(ValidateOgondiameter(provtyperToValidate, individ));
            validationResultList.Add(ValidateFangstmaska(provtyperToValidate, individ));
            validationResultList.Add(ValidateAntalParasiter(provtyperToValidate, individ));
            validationResultList.Add(ValidateGalraffstanderAntalHogersida(provtyperToValidate, individ));
            validationResultList.Add(ValidateGalraffstanderAntal(provtyperToValidate, individ));
            validationResultList.Add(ValidateAntalIndivider(provtyperToValidate, individ));
            validationResultList.Add(ValidateSmoltAlder(provtyperToValidate, individ));
            validationResultList.Add(ValidateHavsAlder(provtyperToValidate, individ));

            return validationResultList;
        }

        /// <summary>
        /// Validerar om vikt finns angivet för alla nödvändiga provtyper
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        /// <param name="isKonsfordelning">Ska köns- och åldersfördelning användas?</param>
        /// <param name="individProvTyperList">Individuppgiftstyper för aktuell fiskart och metodik</param>
        [BusinessRules("B023.1")]
        private static IEnumerable<IndividValidationResult> ValidateViktExists(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ, bool isKonsfordelning, IEnumerable<AdwIndProvtyp> individProvTyperList)
        {
            var validationResultList = new List<IndividValidationResult>();
            // Shared by every result this method adds, so each missing weight is reported under
            // B023.1.
            var rule = GetRule(MethodBase.GetCurrentMethod());

            // Iterates only the requested weight types, the same five that GetWeigtProvtyper
            // selects; each missing one adds its own warning tagged with that provtyp, so one fish
            // can get up to five.
            foreach (var ipt in GetWeigtProvtyper(provtyperToValidate))
            {
                var provTyp = (IndividProvTyp)ipt.Id;
                var providValue = GetValueForProvtyp(provTyp, individ);

                // Under sex distribution only males must have weights; a fish whose Kon is null or
                // any other value is skipped. Without sex distribution every fish is checked.
                if (individ.Kon == Kon.Hane || !isKonsfordelning)
                {
                    if (!providValue.HasValue)
                    {
                        validationResultList.Add(new IndividValidationResult
                        {
                            Title = BusinessRulesTitles.ValidateIndivid,
                            Message = BusinessRulesMessages.ViktArInteAngivet(provTyp.GetDisplayName()),
                            Succeeded = false,
                            ValidationSeverity = ValidationSeverity.Warning,
                            Rule = rule,
                            IndividProvTyp = provTyp
                        });
                    }
                }
            }

            // One Info result stands for nothing missing, so this check never returns an empty
            // list.
            if (validationResultList.Count == 0)
            {
                validationResultList.Add(new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule });
            }

            return validationResultList;
        }

        /// <summary>
        /// Validerar om längd finns angivet
        /// </summary>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        [BusinessRules("B023.2")]
        private static IndividValidationResult ValidateLangdExists(KregIndivid individ)
        {
            var rule = GetRule(MethodBase.GetCurrentMethod());
            // Reads the first Langd parameter belonging to this fish; a stored 0 is treated like a
            // missing value, so both produce LangdArInteAngivet.
            var langdValue = GetValueForProvtyp(IndividProvTyp.Langd, individ);

            if (langdValue.GetValueOrDefault() == 0)
            {
                return new IndividValidationResult
                {
                    Title = BusinessRulesTitles.ValidateIndivid,
                    Message = BusinessRulesMessages.LangdArInteAngivet,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = rule,
                    IndividProvTyp = IndividProvTyp.Langd
                };
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validerar om kön finns angivet
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        /// <param name="isKonsfordelning">Ska köns- och åldersfördelning användas?</param>
        [BusinessRules("B023.3")]
        private static IndividValidationResult ValidateKonExists(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ, bool isKonsfordelning)
        {
            var rule = GetRule(MethodBase.GetCurrentMethod());
            const IndividProvTyp provtyp = IndividProvTyp.Kon;
            var provtypSelected = provtyperToValidate.FirstOrDefault(p => p.Id == (int)provtyp);
            // The check runs only when the provtyp is requested and also belongs to the method;
            // Contains uses the element type's equality, so the entry taken from
            // provtyperToValidate has to equal one in the method's list.
            var metodiksProvtyper = individ.KregIndividProv.AdwMetodind.AdwIndProvtyper;

            if (provtypSelected != null && metodiksProvtyper.Contains(provtypSelected))
            {
                // OspecificeratKon counts as missing, the same as a null Kon.
                if (!individ.Kon.HasValue || individ.Kon == Kon.OspecificeratKon)
                {
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.NoKonChoosen,
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = provtyp
                    };
                }
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validerar om åldersstruktur finns angiven
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        /// <param name="isKonsfordelning">Ska köns- och åldersfördelning användas?</param>
        [BusinessRules("B023.4")]
        private static IndividValidationResult ValidateAldersstrukturExists(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ, bool isKonsfordelning)
        {
            var rule = GetRule(MethodBase.GetCurrentMethod());
            const IndividProvTyp provtyp = IndividProvTyp.Aldersstruktur;
            var provtypSelected = provtyperToValidate.FirstOrDefault(p => p.Id == (int)provtyp);
            var metodiksProvtyper = individ.KregIndividProv.AdwMetodind.AdwIndProvtyper;

            // Same gating as the sex check: the age structure type must be both requested and part
            // of the method.
            if (provtypSelected != null && metodiksProvtyper.Contains(provtypSelected))
            {
                // NoAldersprovExists treats null and ten named combinations as no age sample, so
                // any of them warns; under sex distribution females are exempt.
                if ((!isKonsfordelning || individ.Kon == Kon.Hane) && NoAldersprovExists(individ.AldersstrukturKombination))
                {
                    // The message names the sample's age structure and IndividProvSubtyp carries
                    // its id, so the caller can point at the exact subtype; AdwAldersstruktur has
                    // to be loaded for this branch.
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.AldersstrukturArinteAngiven(individ.KregIndividProv.AdwAldersstruktur.AldersstrukturNamn),
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = provtyp,
                        IndividProvSubtyp = individ.KregIndividProv.AldersstrukturId
                    };
                }
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validerar om antal undanlagda för längdklassen finns angiven
        /// </summary>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        /// <param name="antalUndanlagdaForLangdklass">Antal fiskar som är undanlagda för den specifika längdklassen.</param>
        /// <param name="isKonsfordelning">Ska köns- och åldersfördelning användas?</param>
        [BusinessRules("B023.5")]
        private static IndividValidationResult ValidateUndanlagdaLangdklasserExists(KregIndivid individ, int? antalUndanlagdaForLangdklass, bool isKonsfordelning)
        {
            var rule = GetRule(MethodBase.GetCurrentMethod());
            const IndividProvTyp provtyp = IndividProvTyp.Langd;

            // Only an explicit 0 fails, since null compares unequal to 0 and passes. The failure
            // is tagged Langd because the count belongs to the fish's length class.
            if ((!isKonsfordelning || individ.Kon == Kon.Hane) && antalUndanlagdaForLangdklass == 0)
            {
                return new IndividValidationResult
                {
                    Title = BusinessRulesTitles.ValidateIndivid,
                    Message = BusinessRulesMessages.NoUndlagdaForLangdklassExists,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = rule,
                    IndividProvTyp = provtyp
                };
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validerar om total vikt eller somatisk vikt är inom angiven gräns (minimivikt och maximivikt) eller beräknad via faktor A och faktor B
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        /// <param name="adwArtvikt"><see cref="AdwArtvikt"/> som ska användas för att validera totalvikten.</param>
        /// <param name="isKonsfordelning">Ska köns- och åldersfördelning användas?</param>
        [BusinessRules("B023.8")]
        private static IEnumerable<IndividValidationResult> ValidateVikt(ICollection<AdwIndProvtyp> provtyperToValidate, KregIndivid individ, AdwArtvikt adwArtvikt, bool isKonsfordelning)
        {
            // The helper methods append their failures to this list, which is passed to them by
            // reference as an ICollection.
            var validationResultList = new List<IndividValidationResult>();
            var rule = GetRule(MethodBase.GetCurrentMethod());

            // Females under sex distribution get no weight validation at all and end with the
            // single success result.
            if (individ.Kon == Kon.Hane || !isKonsfordelning)
            {
                // The branch depends on the method's own provtyper, not on provtyperToValidate: a
                // method that includes Totalvikt is validated on the measured total weight, any
                // other on a total derived from a somatic weight.
                if (individ.KregIndividProv.AdwMetodind.AdwIndProvtyper.Any(a => a.Id == (int)IndividProvTyp.Totalvikt))
                {
                    ValidateMetodikMedTotalvikt(provtyperToValidate, individ, validationResultList, rule);
                }
                else
                {
                    ValidateMetodikUtanTotalvikt(provtyperToValidate, individ, validationResultList, rule, adwArtvikt);
                }
            }

            if (validationResultList.Count == 0)
            {
                validationResultList.Add(new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule });
            }

            return validationResultList;
        }

        /// <summary>
        /// Validera om längd är inom angivet värde
        /// </summary>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        [BusinessRules("B023.7")]
        private static IndividValidationResult ValidateLangdValue(KregIndivid individ)
        {
            var rule = GetRule(MethodBase.GetCurrentMethod());

            // length is in millimeter but we need centimeter
            var langd = GetValueForProvtyp(IndividProvTyp.Langd, individ);
            // A missing length enters the comparisons below as 0 rather than being skipped.
            var langdValue = langd.GetValueOrDefault();
            decimal? langdMinLimit = individ.KregIndividProv.AdwArtbestamning.ArtbestMinlangd;
            decimal? langdMaxLimit = individ.KregIndividProv.AdwArtbestamning.ArtbestMaxlangd;

            // The lower limit is tested first and returns at once, so a fish reports at most one
            // of the two limits; a null limit skips its test.
            if (langdMinLimit.HasValue)
            {
                decimal langdInCm = langdValue.MmToCm();
                if (langdInCm < langdMinLimit)
                {
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.LangdenArUnderGransvardet(langdValue, langdMinLimit.Value),
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = IndividProvTyp.Langd
                    };
                }
            }
            if (langdMaxLimit.HasValue)
            {               
                decimal langdInCm = langdValue.MmToCm();
                // Both limits are inclusive: a converted length equal to a limit passes.
                if (langdInCm > langdMaxLimit)
                {
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.LangdenArOverGransvardet(langdValue, langdMaxLimit.Value),
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = IndividProvTyp.Langd
                    };
                }
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// B023.9: Validerar om könsstatus är angiven
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        /// <param name="isKonsfordelning">Ska köns- och åldersfördelning användas?</param>
        [BusinessRules("B023.9")]
        public static IndividValidationResult ValidateGonadStatusExists(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ, bool isKonsfordelning)
        {
            var rule = GetRule(MethodBase.GetCurrentMethod());
            const IndividProvTyp provtyp = IndividProvTyp.Gonad;
            var provtypSelected = provtyperToValidate.FirstOrDefault(p => p.Id == (int)provtyp);
            // The method's own list of provtyper; the gonad check below runs only when the
            // requested Gonad type also appears here.
            var metodiksProvtyper = individ.KregIndividProv.AdwMetodind.AdwIndProvtyper;

            if (provtypSelected != null && metodiksProvtyper.Contains(provtypSelected))
            {
                // Only the presence of an AdwGonadstatus object is tested;
                // CheckIfToIncrementMalbild looks at GonadStatusId instead.
                if ((!isKonsfordelning || individ.Kon == Kon.Hane) && individ.AdwGonadstatus == null)
                {
                    // The message names the sample's gonad status type and IndividProvSubtyp
                    // carries its id, so AdwGonadstatusTyp must be loaded when this branch runs.
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.GonadStatusArinteAngiven(individ.KregIndividProv.AdwGonadstatusTyp.GonsTypNamn),
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = provtyp,
                        IndividProvSubtyp = individ.KregIndividProv.AdwGonadstatusTypId
                    };
                }
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validerar om parasitförekomst finns angivet
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        [BusinessRules("B023.10")]
        private static IndividValidationResult ValidateParsitForekomst(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ)
        {
            var rule = GetRule(MethodBase.GetCurrentMethod());
            const IndividProvTyp provtyp = IndividProvTyp.Parasitforekomst;
            var provtypSelected = provtyperToValidate.FirstOrDefault(p => p.Id == (int)provtyp);
            var metodiksProvtyper = individ.KregIndividProv.AdwMetodind.AdwIndProvtyper;

            if (provtypSelected != null && metodiksProvtyper.Contains(provtypSelected))
            {
                // Presence only: any recorded value, 0 included, passes, and unlike the
                // sex-dependent checks this applies to every fish.
                if (!GetValueForProvtyp(provtyp, individ).HasValue)
                {
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.NoParasitForekomstChoosen,
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = provtyp
                    };
                }
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validera om muskelsparad finns angiven
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        [BusinessRules("B023.11")]
        private static IndividValidationResult ValidateMuskelSparad(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ)
        {
            var rule = GetRule(MethodBase.GetCurrentMethod());
            const IndividProvTyp provtyp = IndividProvTyp.Muskel;
            var provtypSelected = provtyperToValidate.FirstOrDefault(p => p.Id == (int)provtyp);
            var metodiksProvtyper = individ.KregIndividProv.AdwMetodind.AdwIndProvtyper;

            if (provtypSelected != null && metodiksProvtyper.Contains(provtypSelected))
            {
                // Same presence test as the parasite check, for the Muskel provtyp; a missing
                // parameter or a null value warns.
                if (!GetValueForProvtyp(provtyp, individ).HasValue)
                {
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.NoMuskelSparadChoosen,
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = provtyp
                    };
                }
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validera om leversparad finns angiven
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        [BusinessRules("B023.12")]
        private static IndividValidationResult ValidateLeverSparad(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ)
        {
            var rule = GetRule(MethodBase.GetCurrentMethod());
            const IndividProvTyp provtyp = IndividProvTyp.Lever;
            var provtypSelected = provtyperToValidate.FirstOrDefault(p => p.Id == (int)provtyp);
            var metodiksProvtyper = individ.KregIndividProv.AdwMetodind.AdwIndProvtyper;

            if (provtypSelected != null && metodiksProvtyper.Contains(provtypSelected))
            {
                // Same presence test for the Lever provtyp; the fish's sex and isKonsfordelning
                // play no part.
                if (!GetValueForProvtyp(provtyp, individ).HasValue)
                {
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.NoLeverSparadChoosen,
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = provtyp
                    };
                }
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validera om magsäcksparad finns angiven
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        [BusinessRules("B023.13")]
        private static IndividValidationResult ValidateMagsackSparad(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ)
        {
            var rule = GetRule(MethodBase.GetCurrentMethod());
            const IndividProvTyp provtyp = IndividProvTyp.Magsäck;
            var provtypSelected = provtyperToValidate.FirstOrDefault(p => p.Id == (int)provtyp);
            var metodiksProvtyper = individ.KregIndividProv.AdwMetodind.AdwIndProvtyper;

            if (provtypSelected != null && metodiksProvtyper.Contains(provtypSelected))
            {
                // Same presence test for the Magsäck provtyp, tagged with it so the caller can
                // point at the field.
                if (!GetValueForProvtyp(provtyp, individ).HasValue)
                {
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.NoMagsäckSparadChoosen,
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = provtyp
                    };
                }
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validerar fetthalt.
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        [BusinessRules("B023.15")]
        public static IndividValidationResult ValidateFetthalt(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ)
        {
            // Bounds are 0 to 100 inclusive. Example: 100 passes, 100.5 and -1 fail, and a missing
            // value passes because HasValue is tested first.
            const int percentValue = 100;

            var rule = GetRule(MethodBase.GetCurrentMethod());
            const IndividProvTyp provtyp = IndividProvTyp.Fetthalt;
            var provtypSelected = provtyperToValidate.FirstOrDefault(p => p.Id == (int)provtyp);
            var metodiksProvtyper = individ.KregIndividProv.AdwMetodind.AdwIndProvtyper;

            if (provtypSelected != null && metodiksProvtyper.Contains(provtypSelected))
            {
                var providValue = GetValueForProvtyp(provtyp, individ);

                if (providValue.HasValue && (providValue < 0 || providValue > percentValue))
                {
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.Fetthalt,
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = provtyp
                    };
                }
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validerar gonadvikten.
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        [BusinessRules("B023.16")]
        public static IndividValidationResult ValidateGonadvikt(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ)
        {
            // Bounds are 0 to maxGram inclusive. Example: 1000 passes and 1000.1 fails; a negative
            // value fails too.
            const int maxGram = 1000;

            var rule = GetRule(MethodBase.GetCurrentMethod());
            const IndividProvTyp provtyp = IndividProvTyp.Gonadvikt;
            var provtypSelected = provtyperToValidate.FirstOrDefault(p => p.Id == (int)provtyp);
            var metodiksProvtyper = individ.KregIndividProv.AdwMetodind.AdwIndProvtyper;

            if (provtypSelected != null && metodiksProvtyper.Contains(provtypSelected))
            {
                var providValue = GetValueForProvtyp(provtyp, individ);

                if (providValue.HasValue && (providValue < 0 || providValue > maxGram))
                {
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.Gonadvikt,
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = provtyp
                    };
                }
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validerar levervikten.
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        [BusinessRules("B023.17")]
        public static IndividValidationResult ValidateLevervikt(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ)
        {
            // Same bounds as the gonad weight, 0 to 1000 inclusive, held in its own constant so
            // the two limits can change independently.
            const int maxGram = 1000;

            var rule = GetRule(MethodBase.GetCurrentMethod());
            const IndividProvTyp provtyp = IndividProvTyp.Levervikt;
            var provtypSelected = provtyperToValidate.FirstOrDefault(p => p.Id == (int)provtyp);
            var metodiksProvtyper = individ.KregIndividProv.AdwMetodind.AdwIndProvtyper;

            if (provtypSelected != null && metodiksProvtyper.Contains(provtypSelected))
            {
                var providValue = GetValueForProvtyp(provtyp, individ);

                if (providValue.HasValue && (providValue < 0 || providValue > maxGram))
                {
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.Levervikt,
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = provtyp
                    };
                }
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validerar ögondiametern.
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        [BusinessRules("B023.18")]
        public static IndividValidationResult ValidateOgondiameter(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ)
        {
            // Bounds are 0 to maxMm inclusive. Example: 50 passes and 51 fails.
            const int maxMm = 50;

            var rule = GetRule(MethodBase.GetCurrentMethod());
            const IndividProvTyp provtyp = IndividProvTyp.Ogondiameter;
            var provtypSelected = provtyperToValidate.FirstOrDefault(p => p.Id == (int)provtyp);
            var metodiksProvtyper = individ.KregIndividProv.AdwMetodind.AdwIndProvtyper;

            if (provtypSelected != null && metodiksProvtyper.Contains(provtypSelected))
            {
                var providValue = GetValueForProvtyp(provtyp, individ);

                if (providValue.HasValue && (providValue < 0 || providValue > maxMm))
                {
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.Ogondiameter,
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = provtyp
                    };
                }
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validerar längden på fångstmaskan.
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        [BusinessRules("B023.19")]
        public static IndividValidationResult ValidateFangstmaska(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ)
        {
            // Bounds are 0 to maxMm inclusive, here 300. Example: 300 passes and 300.5 fails.
            const int maxMm = 300;

            var rule = GetRule(MethodBase.GetCurrentMethod());
            const IndividProvTyp provtyp = IndividProvTyp.Fangstmaska;
            var provtypSelected = provtyperToValidate.FirstOrDefault(p => p.Id == (int)provtyp);
            var metodiksProvtyper = individ.KregIndividProv.AdwMetodind.AdwIndProvtyper;

            if (provtypSelected != null && metodiksProvtyper.Contains(provtypSelected))
            {
                var providValue = GetValueForProvtyp(provtyp, individ);

                if (providValue.HasValue && (providValue < 0 || providValue > maxMm))
                {
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.Fangstmaska,
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = provtyp
                    };
                }
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validerar antalet parasiter.
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        [BusinessRules("B023.20")]
        public static IndividValidationResult ValidateAntalParasiter(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ)
        {
            // Bounds are 0 to 100 inclusive. Example: a count of 101 fails.
            const int maxAntal = 100;

            var rule = GetRule(MethodBase.GetCurrentMethod());
            const IndividProvTyp provtyp = IndividProvTyp.Antalparasiter;
            var provtypSelected = provtyperToValidate.FirstOrDefault(p => p.Id == (int)provtyp);
            var metodiksProvtyper = individ.KregIndividProv.AdwMetodind.AdwIndProvtyper;

            if (provtypSelected != null && metodiksProvtyper.Contains(provtypSelected))
            {
                var providValue = GetValueForProvtyp(provtyp, individ);

                if (providValue.HasValue && (providValue < 0 || providValue > maxAntal))
                {
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.Antalparasiter,
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = provtyp
                    };
                }
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validerar galraffstanderantalet på högersidan.
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        [BusinessRules("B023.21")]
        public static IndividValidationResult ValidateGalraffstanderAntalHogersida(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ)
        {
            // Bounds are 0 to 300 inclusive for the right-side count; the message constant used
            // for this type differs from the one for the plain count.
            const int maxAntal = 300;

            var rule = GetRule(MethodBase.GetCurrentMethod());
            const IndividProvTyp provtyp = IndividProvTyp.GalraffstanderAntalHogersida;
            var provtypSelected = provtyperToValidate.FirstOrDefault(p => p.Id == (int)provtyp);
            var metodiksProvtyper = individ.KregIndividProv.AdwMetodind.AdwIndProvtyper;

            if (provtypSelected != null && metodiksProvtyper.Contains(provtypSelected))
            {
                var providValue = GetValueForProvtyp(provtyp, individ);

                if (providValue.HasValue && (providValue < 0 || providValue > maxAntal))
                {
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.GalraffstanderAantalHogersida,
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = provtyp
                    };
                }
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validerar galraffstanderantalet.
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        [BusinessRules("B023.22")]
        public static IndividValidationResult ValidateGalraffstanderAntal(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ)
        {
            // Bounds are 0 to 300 inclusive, the same limit as the right-side count.
            const int maxAntal = 300;

            var rule = GetRule(MethodBase.GetCurrentMethod());
            const IndividProvTyp provtyp = IndividProvTyp.Galraffstanderantal;
            var provtypSelected = provtyperToValidate.FirstOrDefault(p => p.Id == (int)provtyp);
            var metodiksProvtyper = individ.KregIndividProv.AdwMetodind.AdwIndProvtyper;

            if (provtypSelected != null && metodiksProvtyper.Contains(provtypSelected))
            {
                var providValue = GetValueForProvtyp(provtyp, individ);

                if (providValue.HasValue && (providValue < 0 || providValue > maxAntal))
                {
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.GalraffstanderAantal,
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = provtyp
                    };
                }
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validerar antalet individer.
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        [BusinessRules("B023.23")]
        public static IndividValidationResult ValidateAntalIndivider(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ)
        {
            // Bounds are 0 to 300 inclusive. Example: 300 passes and 301 fails.
            const int maxAntal = 300;

            var rule = GetRule(MethodBase.GetCurrentMethod());
            const IndividProvTyp provtyp = IndividProvTyp.Antalindivider;
            var provtypSelected = provtyperToValidate.FirstOrDefault(p => p.Id == (int)provtyp);
            var metodiksProvtyper = individ.KregIndividProv.AdwMetodind.AdwIndProvtyper;

            if (provtypSelected != null && metodiksProvtyper.Contains(provtypSelected))
            {
                var providValue = GetValueForProvtyp(provtyp, individ);

                if (providValue.HasValue && (providValue < 0 || providValue > maxAntal))
                {
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.AntalIndivider,
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = provtyp
                    };
                }
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validerar smoltalder.
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        [BusinessRules("B023.24")]
        public static IndividValidationResult ValidateSmoltAlder(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ)
        {
            // Bounds are 0 to maxAlder inclusive, here 10. Example: 10 passes and 11 fails.
            const int maxAlder = 10;

            var rule = GetRule(MethodBase.GetCurrentMethod());
            const IndividProvTyp provtyp = IndividProvTyp.Smoltalder;
            var provtypSelected = provtyperToValidate.FirstOrDefault(p => p.Id == (int)provtyp);
            var metodiksProvtyper = individ.KregIndividProv.AdwMetodind.AdwIndProvtyper;

            if (provtypSelected != null && metodiksProvtyper.Contains(provtypSelected))
            {
                var providValue = GetValueForProvtyp(provtyp, individ);

                if (providValue.HasValue && (providValue < 0 || providValue > maxAlder))
                {
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.Smoltalder,
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = provtyp
                    };
                }
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validerar havsalder.
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        /// <param name="individ"><see cref="KregIndivid"/> fisk som ska valideras.</param>
        [BusinessRules("B023.25")]
        public static IndividValidationResult ValidateHavsAlder(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ)
        {
            // Bounds are 0 to maxAlder inclusive, here 50. Example: 50 passes and 51 fails.
            const int maxAlder = 50;

            var rule = GetRule(MethodBase.GetCurrentMethod());
            const IndividProvTyp provtyp = IndividProvTyp.Havsalder;
            var provtypSelected = provtyperToValidate.FirstOrDefault(p => p.Id == (int)provtyp);
            var metodiksProvtyper = individ.KregIndividProv.AdwMetodind.AdwIndProvtyper;

            if (provtypSelected != null && metodiksProvtyper.Contains(provtypSelected))
            {
                var providValue = GetValueForProvtyp(provtyp, individ);

                if (providValue.HasValue && (providValue < 0 || providValue > maxAlder))
                {
                    return new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.Havsalder,
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = provtyp
                    };
                }
            }

            return new IndividValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Hämta provtyper från lista med vikt.
        /// </summary>
        /// <param name="provtyperToValidate">Alla provtyper som ska valideras.</param>
        [BusinessRules("B034")]
        public static IEnumerable<AdwIndProvtyp> GetWeigtProvtyper(IEnumerable<AdwIndProvtyp> provtyperToValidate)
        {
            // Keeps the five weight types, Totalvikt, the three somatic weights and Flada. The
            // result is a lazy query over the argument, so callers that read it more than once
            // materialise it with ToList.
            return provtyperToValidate.Where(p =>
                p.Id.Equals((int)IndividProvTyp.Totalvikt) ||
                p.Id.Equals((int)IndividProvTyp.SomatiskaVikt) ||
                p.Id.Equals((int)IndividProvTyp.SomatiskVikt2) ||                 
                p.Id.Equals((int)IndividProvTyp.SomatiskVikt3) ||
                p.Id.Equals((int)IndividProvTyp.Flada));
        }

        /// <summary>
        /// Kolla om provtypen är med vikt.
        /// </summary>
        /// <param name="kregIndividParametrar">Provtyp</param>
        /// <returns></returns>
        [BusinessRules("B035")]
        public static bool CheckWehightProvtyper(KregIndividParametrar kregIndividParametrar)
        {
            // Tests the same five type ids as GetWeigtProvtyper, but on a stored parameter's
            // ParameterTypId.
            return kregIndividParametrar.ParameterTypId == (int)IndividProvTyp.Totalvikt ||
                   kregIndividParametrar.ParameterTypId == (int)IndividProvTyp.SomatiskaVikt ||
                   kregIndividParametrar.ParameterTypId == (int)IndividProvTyp.SomatiskVikt2 ||
                   kregIndividParametrar.ParameterTypId == (int)IndividProvTyp.SomatiskVikt3 ||
                   kregIndividParametrar.ParameterTypId == (int)IndividProvTyp.Flada;
        }

        /// <summary>
        /// Kolla om provtypen är med vikt.
        /// </summary>
        /// <param name="adwIndProvtyp">Provtyp</param>
        /// <returns></returns>
        [BusinessRules("B035.1")]
        public static bool CheckWehightProvtyper(AdwIndProvtyp adwIndProvtyp)
        {
            // Tests the same set of ids on a provtyp's Id; only the order of the comparisons
            // differs from the other overload.
            return adwIndProvtyp.Id == (int)IndividProvTyp.Totalvikt ||
                   adwIndProvtyp.Id == (int)IndividProvTyp.SomatiskVikt2 ||
                   adwIndProvtyp.Id == (int)IndividProvTyp.SomatiskVikt3 ||
                   adwIndProvtyp.Id == (int)IndividProvTyp.SomatiskaVikt ||
                   adwIndProvtyp.Id == (int)IndividProvTyp.Flada;
        }

        /// <summary>
        /// Kalkyleras totalvikten utifrån den somatiska vikten.
        /// </summary>
        /// <param name="adwArtvikt"><see cref="AdwArtvikt"/> som ska användas.</param>
        /// <param name="weightValue">Vikten i kg</param>
        [BusinessRules("B040")]
        public static decimal CalculateTotalvikt(AdwArtvikt adwArtvikt, decimal weightValue)
        {
            // Scales the weight by 2 minus Korrektionsfaktor. Example: a factor of 0.9 and a
            // weight of 1000 give 1.1 × 1000 = 1100; a factor of 1 leaves the weight unchanged and
            // a factor above 1 reduces it. The result keeps the unit of weightValue.
            return (1 + (1 - adwArtvikt.Korrektionsfaktor)) * weightValue;
        }

        /// <summary>
        /// Kollar om man ska visa vägningsknapparna.
        /// </summary>
        /// <param name="kregFiske">KregFiske som vi ska koll på.</param>
        [BusinessRules("B049")]
        public static bool ShowWeightButtonsForYrkesfskare(KregFiske kregFiske)
        {
            // Both the navigation object and its id are tested; an id of -1 hides the buttons even
            // when the object is set.
            return kregFiske.AdwPersonYrkesfiskare != null && kregFiske.AdwPersonYrkesfiskareId != -1;
        }

        /// <summary>
        /// Kollar om man ska räkna upp bilden vid klick.
        /// </summary>
        /// <param name="individ"><see cref="KregIndivid"/></param>
        /// <param name="malbild"><see cref="KregMalbild"/></param>
        [BusinessRules("B050")]
        public static bool CheckIfToIncrementMalbild(KregIndivid individ, KregMalbild malbild)
        {
            // Nothing is counted without a recorded length: the method must include Langd and the
            // fish must hold a non-null Langd parameter.
            if (!DoesLangdValueExistsForIndivid(individ))
            {
                return false;
            }

            // Kön, löpnummer, åldersstruktur and gonad are read from the fish's own fields and
            // also require that the target is not yet fulfilled; every other provtyp falls to
            // HasProvtypValueForIndivid, which ignores Uppfylld.
            switch (malbild.AdwIndProvMalbild.AdwIndProvtypId)
            {
                case (int)IndividProvTyp.Kon:
                    return individ.Kon != null && !malbild.Uppfylld;

                case (int)IndividProvTyp.Lopnummer:
                    return individ.LopNummer != null && !malbild.Uppfylld;

                case (int)IndividProvTyp.Aldersstruktur:
                    // Four combinations meaning no age are excluded here, a shorter list than in
                    // NoAldersprovExists, so combinations such as SaknarProve or Ej still count
                    // toward the target.
                    return individ.AldersstrukturKombination != null &&
                           !malbild.Uppfylld &&
                           individ.AldersstrukturKombination != AldersstrukturKombination.SaknarAldersprov &&
                           individ.AldersstrukturKombination != AldersstrukturKombination.SaknarAlder &&
                           individ.AldersstrukturKombination != AldersstrukturKombination.SaknarBedomning &&
                           individ.AldersstrukturKombination != AldersstrukturKombination.IngetVaxtzonsytemP;

                case (int)IndividProvTyp.Gonad:
                    return individ.GonadStatusId != null && !malbild.Uppfylld;
            }

            // Reached for every provtyp not handled by the switch, including weights and lengths
            // stored as parameters.
            return HasProvtypValueForIndivid(individ, malbild);
        }

        /// <summary>
        /// Kollar om man ska räkna ner bilden vid klick.
        /// </summary>
        /// <param name="individ"><see cref="KregIndivid"/></param>
        /// <param name="malbild"><see cref="KregMalbild"/></param>
        [BusinessRules("B050.1")]
        public static bool CheckIfToDecrementMalbild(KregIndivid individ, KregMalbild malbild)
        {
            // Mirrors CheckIfToIncrementMalbild without the Uppfylld condition, so a target that
            // is already fulfilled can still be counted down.
            if (!DoesLangdValueExistsForIndivid(individ))
            {
                return false;
            }

            switch (malbild.AdwIndProvMalbild.AdwIndProvtypId)
            {
                case (int)IndividProvTyp.Kon:
                    return individ.Kon != null;

                case (int)IndividProvTyp.Lopnummer:
                    return individ.LopNummer != null;

                case (int)IndividProvTyp.Aldersstruktur:
                    return individ.AldersstrukturKombination != null &&
                           individ.AldersstrukturKombination != AldersstrukturKombination.SaknarAldersprov &&
                           individ.AldersstrukturKombination != AldersstrukturKombination.SaknarAlder &&
                           individ.AldersstrukturKombination != AldersstrukturKombination.SaknarBedomning &&
                           individ.AldersstrukturKombination != AldersstrukturKombination.IngetVaxtzonsytemP;

                case (int)IndividProvTyp.Gonad:
                    return individ.GonadStatusId != null;
            }

            // Same fallback as in the increment check: the method must include the provtyp and the
            // fish must hold a non-null value for it.
            return HasProvtypValueForIndivid(individ, malbild);
        }

        /// <summary>
        /// Validera total vikt kontra somatiskvikt
        /// </summary>
        /// <param name="individProvtyp"><see cref="IndividProvTyp"/> för nytt värde.</param>
        /// <param name="totalvikt">Total vikt.</param>
        /// <param name="newValue">Nytt värde för <see cref="IndividProvTyp"/>.</param>
        [BusinessRules("B050.2")]
        public static ValidationResult ValidateViktVsSomatiskvikt(IndividProvTyp individProvtyp, decimal? totalvikt, decimal? newValue)
        {
            var rule = GetRule(MethodBase.GetCurrentMethod());

            //nya värdet ska valideras mot somatiskvikt som är den angiven totalvikten (individProvtyp)
            if (totalvikt.HasValue && newValue.HasValue && individProvtyp != IndividProvTyp.Totalvikt)
            {
                // Applies when the new value belongs to any provtyp other than Totalvikt and both
                // values are known; equal weights already fail. Example: totalvikt 500 and a new
                // value of 500 warns, 499 passes.
                if (newValue >= totalvikt)
                {
                    // Both weights go through GramToKilo before they reach the message.
                    return new ValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.TotalviktIsLessThanSomatiskvikt(newValue.Value.GramToKilo(), totalvikt.Value.GramToKilo()),
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule
                    };
                }
            }

            return new ValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Validera total vikt. Ska alltid vara större än den somatiska vikten
        /// </summary>
        /// <param name="individProvtyp"><see cref="IndividProvTyp"/> för nytt värde.</param>
        /// <param name="somatiskVikt">Somatiskvikten.</param>
        /// <param name="totalVikt">Totalvikten.</param>
        [BusinessRules("B050.3")]
        public static ValidationResult ValidateSomatiskviktVsVikt(IndividProvTyp individProvtyp, decimal? somatiskVikt, decimal? totalVikt)
        {
            var rule = GetRule(MethodBase.GetCurrentMethod());

            //nya värdet ska valideras mot totalvikt som hämtas från individParametrar records som finns
            if (totalVikt.HasValue && somatiskVikt.HasValue && individProvtyp == IndividProvTyp.Totalvikt)
            {
                // Mirror check for a newly entered Totalvikt: it must be strictly greater than the
                // somatic weight. Example: total 800 against somatic 800 fails, 801 passes. The
                // message takes its arguments in the same order as ValidateViktVsSomatiskvikt.
                if (totalVikt <= somatiskVikt)
                {
                    return new ValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.TotalviktIsLessThanSomatiskvikt(somatiskVikt.Value.GramToKilo(), totalVikt.Value.GramToKilo()),
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule
                    };
                }
            }

            return new ValidationResult { Succeeded = true, ValidationSeverity = ValidationSeverity.Info, Rule = rule };
        }

        /// <summary>
        /// Weight types other than Totalvikt: the three somatic weights and Flada. The result is a
        /// lazy query over the argument.
        /// </summary>
        private static IEnumerable<AdwIndProvtyp> GetSomatiskaProvtyperForIndivid(IEnumerable<AdwIndProvtyp> provtyperForIndivid)
        {
            return provtyperForIndivid.Where(w =>
                w.Id.Equals((int)IndividProvTyp.SomatiskaVikt) ||
                w.Id.Equals((int)IndividProvTyp.SomatiskVikt2) ||
                w.Id.Equals((int)IndividProvTyp.SomatiskVikt3) ||
                w.Id.Equals((int)IndividProvTyp.Flada));
        }

        /// <summary>
        /// True when the method includes the target's provtyp and the fish holds a non-null
        /// parameter of that type; unlike GetValueForProvtyp it does not compare the parameter's
        /// IndividId.
        /// </summary>
        private static bool HasProvtypValueForIndivid(KregIndivid individ, KregMalbild malbild)
        {
            return individ.KregIndividProv.AdwMetodind.AdwIndProvtyper.Any(a => a.Id == malbild.AdwIndProvMalbild.AdwIndProvtypId) &&
                   individ.KregIndividParametrar.Any(i => i.ParameterTypId == malbild.AdwIndProvMalbild.AdwIndProvtypId &&
                                                          i.ParameterTypVarde != null);
        }

        /// <summary>
        /// Requires Langd to be part of the method; if it is not, the answer is false even when a
        /// Langd parameter is stored.
        /// </summary>
        private static bool DoesLangdValueExistsForIndivid(KregIndivid individ)
        {
            if (individ.KregIndividProv.AdwMetodind.AdwIndProvtyper.Any(a => a.Id == (int)IndividProvTyp.Langd))
            {
                return individ.KregIndividParametrar.Any(i => i.ParameterTypId == (int)IndividProvTyp.Langd && i.ParameterTypVarde != null);
            }

            return false;
        }

        /// <summary>
        /// Strict comparisons, so a value exactly on a band edge passes. Example: calculated 2.0
        /// with tolerance 0.3 gives a band of 1.4 to 2.6; 2.7 and 1.3 are out. A calculated 0 flags
        /// every positive actual weight.
        /// </summary>
        private static bool CheckIfActualWeightIsOutOfTolerance(double actualWeight, double calculatedWeight, double tolerance)
        {
            return actualWeight > calculatedWeight * (1 + tolerance) || actualWeight < calculatedWeight * (1 - tolerance);
        }

        /// <summary>
        /// Calculates total weight of the sum of the weight of each length class.
        /// </summary>
        /// <param name="bioProv">KregBiologiskLangdklass objects with population structure info.</param>
        /// <param name="alpha">Faktor A is the weight ratio parameter.</param>
        /// <param name="beta">Faktor B is the species specific "power" parameter of the weight-length relationship.</param>
        /// <param name="lgstrd">LangdstandardUnit</param>
        private static double CalculateBioprovWeight(KregBiologisktProv bioProv, decimal? alpha, decimal? beta, LangdstandardUnit lgstrd)
        {
            double totalWeight = 0;
            foreach (var bioLklass in bioProv.KregBiologiskLangdklass)
            {
                var ipLklass = bioLklass.Langdklass;
                // Langdklass goes through MmToCm only for the Cm standard; for any other standard
                // it is used as stored.
                if (lgstrd == LangdstandardUnit.Cm)
                {
                    ipLklass = ipLklass.MmToCm();
                }

                // Adds the same per-fish weight Antal times, which equals Antal times that weight;
                // an Antal of zero or below adds nothing. Example with length 30, alpha 10, beta 3
                // and Antal 2: 2 × 0.27 = 0.54. The caller has already checked that alpha and beta
                // have values.
                for (var i = 0; i < bioLklass.Antal; i++)
                {
                    totalWeight += (double)alpha.Value * Math.Pow(10, -6) * Math.Pow(ipLklass, (double)beta.Value);
                }
            }

            return totalWeight;
        }

        /// <summary>
        /// Some bioprovs haven't got a LK defined but have a damage that takes on a part of the fish (fasthakad). This is done on special occasions.
        /// </summary>
        private static bool CheckIfBioProvHasSkadaButNoLk(KregBiologisktProv bioprov, decimal? actualweight)
        {
            // All three must hold: no length classes, at least one damage record, and no weight.
            return !bioprov.KregBiologiskLangdklass.Any() && bioprov.KregBiologisktSkada.Any() && !actualweight.HasValue;
        }

        /// <summary>
        /// Null counts as no age sample, as do ten named combinations.
        /// </summary>
        private static bool NoAldersprovExists(AldersstrukturKombination? alderStruktur)
        {
            return alderStruktur == AldersstrukturKombination.SaknarAldersprov
                   || alderStruktur == AldersstrukturKombination.SaknarAlder
                   || alderStruktur == AldersstrukturKombination.SaknarBedomning
                   || alderStruktur == AldersstrukturKombination.SaknarProve
                   || alderStruktur == AldersstrukturKombination.IngetVaxtzonsytemP
                   || alderStruktur == AldersstrukturKombination.NagonAvlasasInt
                   || alderStruktur == AldersstrukturKombination.InteAterfunnen
                   || alderStruktur == AldersstrukturKombination.InteAvlasasForAlder
                   || alderStruktur == AldersstrukturKombination.InteBasta2
                   || alderStruktur == AldersstrukturKombination.Ej
                   || alderStruktur == null;
        }

        /// <summary>
        /// Returns the value of the first parameter matching both type and fish id; later
        /// duplicates are ignored, and no match or a null value both give null.
        /// </summary>
        private static decimal? GetValueForProvtyp(IndividProvTyp provtyp, KregIndivid individ)
        {
            return individ.KregIndividParametrar.FirstOrDefault(i => i.ParameterTypId == (int)provtyp && i.IndividId == individ.Id)?.ParameterTypVarde;
        }

        /// <summary>
        /// Two trips clash when their dates give the same ToShortDateString text in the current
        /// culture, so the time of day is ignored, and they share the catch area id and gear id. An
        /// unsaved trip with Id 0 is compared with every trip; a saved one skips itself by Id.
        /// Every trip in allResorForFiske needs AdwFangstomrade and AdwRedskap loaded.
        /// </summary>
        private static bool IsResaDuplicate(KregResa kregResa, IEnumerable<KregResa> allResorForFiske)
        {
            // Om det är en ny resa
            if (kregResa.Id == 0)
            {
                return allResorForFiske.Any(r => r.Datum.ToShortDateString() == kregResa.Datum.ToShortDateString() &&
                                            r.AdwFangstomrade.FangomrId == kregResa.AdwFangstomrade.FangomrId &&
                                            r.AdwRedskap.RedId == kregResa.AdwRedskap.RedId);
            }

            return allResorForFiske.Any(r => r.Datum.ToShortDateString() == kregResa.Datum.ToShortDateString() &&
                                             r.AdwFangstomrade.FangomrId == kregResa.AdwFangstomrade.FangomrId &&
                                             r.AdwRedskap.RedId == kregResa.AdwRedskap.RedId &&
                                             r.Id != kregResa.Id);
        }

        /// <summary>
        /// Reads the Id from the first BusinessRules attribute on the given method, inherited ones
        /// included; it throws when the method has none, so every caller in this class carries one.
        /// </summary>
        private static string GetRule(MethodBase method)
        {
            return ((BusinessRulesAttribute)method.GetCustomAttributes(typeof(BusinessRulesAttribute), true)[0]).Id;
        }

        /// <summary>
        /// Validates weight for methods without Totalvikt: it derives a total from the prioritised
        /// weight through CalculateTotalvikt, checks it against the species minimum and maximum,
        /// checks the largest somatic weight against the length-based prediction, and finally
        /// checks the derived total against that prediction with a 30 percent band. Failures are
        /// appended to the caller's list. Nothing is checked when provtyperToValidate holds no
        /// somatic type.
        /// </summary>
        private static void ValidateMetodikUtanTotalvikt(ICollection<AdwIndProvtyp> provtyperToValidate, KregIndivid individ, ICollection<IndividValidationResult> validationResultList, string rule, AdwArtvikt adwArtvikt)
        {
            var somatiskaProvtyperForIndivid = GetSomatiskaProvtyperForIndivid(provtyperToValidate).ToList();

            if (!somatiskaProvtyperForIndivid.Any())
            {
                return;
            }
            // Includes Totalvikt and Flada as well, so GetViktToUse can still choose Totalvikt
            // when it is requested.
            var weightProvtyper = GetWeigtProvtyper(provtyperToValidate).ToList();
            var artbestammning = individ.KregIndividProv.AdwArtbestamning;
            var lowerArtbestammningLimit = artbestammning.ArtbestMinvikt;
            var upperArtbestammningLimit = artbestammning.ArtbestMaxvikt;
            // Missing factors become 0, which makes calculatedWeight 0 and switches off both
            // prediction-based checks below.
            var faktorA = artbestammning.ArtbestFaktora ?? 0;
            var faktorB = artbestammning.ArtbestFaktorb ?? 0;
            var langd = GetValueForProvtyp(IndividProvTyp.Langd, individ);
            var length = langd.GetValueOrDefault().MmToCm();
            // Computed once for the somatic comparison; the final band check computes the same
            // prediction again.
            var calculatedWeight = CalculateWeight((double)length, (double)faktorA, (double)faktorB);

            const int downLimit = 0;
            const double tolerance = 0.3;
            // Chosen from the requested weight types with Totalvikt first; null when none is
            // listed or recorded.
            var viktToUse = GetViktToUse(individ, weightProvtyper);

            // Without adwArtvikt the value is 0, which the checks below treat as nothing to
            // validate; a computed 0 is treated the same way.
            var calculatedViktToUse = adwArtvikt != null ? CalculateTotalvikt(adwArtvikt, viktToUse.GetValueOrDefault()).GramToKilo() : downLimit;

            if (calculatedViktToUse != downLimit)
            {
                // A null species limit makes the comparison false, so the .Value in the message is
                // read only when the limit exists.
                if (calculatedViktToUse < lowerArtbestammningLimit)
                {
                    validationResultList.Add(new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.ViktenArUnderGransvardetIndividBeraknad(IndividProvTyp.Totalvikt.GetDisplayName(), calculatedViktToUse, lowerArtbestammningLimit.Value),
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = IndividProvTyp.Totalvikt
                    });
                }
            }
            if (calculatedViktToUse != downLimit)
            {
                // Tested separately from the lower bound, so a species whose minimum exceeds its
                // maximum can report both for one fish.
                if (calculatedViktToUse > upperArtbestammningLimit)
                {
                    validationResultList.Add(new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.ViktenArOverGransvardetIndividBeraknad(IndividProvTyp.Totalvikt.GetDisplayName(), calculatedViktToUse, upperArtbestammningLimit.Value),
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = IndividProvTyp.Totalvikt
                    });
                }
            }

            // Max over nullable decimals skips missing values and gives null when none are
            // recorded; a null maximum makes the comparison below false.
            var somatiskaViktMax = somatiskaProvtyperForIndivid.Select(w => GetValueForProvtyp((IndividProvTyp)w.Id, individ)).Max();

            // The largest somatic weight (grams) is compared with the length-based weight
            // converted from kg to grams, when there is one. Equal values also warn.
            if (calculatedWeight > 0 && somatiskaViktMax >= ((decimal)calculatedWeight).KiloToGram())
            {
                var somatiskaViktMaxKilo = somatiskaViktMax.GramToKg();
                validationResultList.Add(new IndividValidationResult
                {
                    Title = BusinessRulesTitles.ValidateIndivid,
                    Message = BusinessRulesMessages.TotalviktIsLessThanSomatiskviktBeraknad(somatiskaViktMaxKilo, (decimal)calculatedWeight),
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = rule,
                    IndividProvTyp = IndividProvTyp.Totalvikt
                });
            }

            // Any zero input means there is no usable prediction or no derived total, so the band
            // check is skipped.
            if (calculatedViktToUse == downLimit || length == downLimit || faktorA == downLimit || faktorB == downLimit)
            {
                return;
            }

            // Uses the same 30 percent band as CheckIfActualWeightIsOutOfTolerance, written out
            // inline; the warning is tagged SomatiskaVikt and its message takes no numbers.
            if ((double)calculatedViktToUse > CalculateWeight((double)length, (double)faktorA, (double)faktorB) * (1 + tolerance) ||
                (double)calculatedViktToUse < CalculateWeight((double)length, (double)faktorA, (double)faktorB) * (1 - tolerance))
            {
                validationResultList.Add(new IndividValidationResult
                {
                    Title = BusinessRulesTitles.ValidateIndivid,
                    Message = BusinessRulesMessages.WeightAnomalyTotalIndividBeraknad(),
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = rule,
                    IndividProvTyp = IndividProvTyp.SomatiskaVikt
                });
            }
        }

        /// <summary>
        /// Validates a measured Totalvikt: after GramToKg it must lie within the species minimum
        /// and maximum, every somatic weight must stay below it, and it must fall within 30 percent
        /// of the length-based prediction. Nothing is added when the fish has no Totalvikt.
        /// </summary>
        private static void ValidateMetodikMedTotalvikt(IEnumerable<AdwIndProvtyp> provtyperToValidate, KregIndivid individ, ICollection<IndividValidationResult> validationResultList, string rule)
        {
            var artbestammning = individ.KregIndividProv.AdwArtbestamning;
            var lowerArtbestammningLimit = artbestammning.ArtbestMinvikt;
            var upperArtbestammningLimit = artbestammning.ArtbestMaxvikt;
            var faktorA = artbestammning.ArtbestFaktora;
            var faktorB = artbestammning.ArtbestFaktorb;

            var totalVikt = GetValueForProvtyp(IndividProvTyp.Totalvikt, individ);
            if (!totalVikt.HasValue)
            {
                return;
            }

            var langd = GetValueForProvtyp(IndividProvTyp.Langd, individ);
            var length = langd.GetValueOrDefault().MmToCm();
            var totalWeightInKg = totalVikt.GramToKg();
            var somatiskaProvtyperForIndivid = GetSomatiskaProvtyperForIndivid(provtyperToValidate).ToList();

            // A null limit compares false, so a species without ArtbestMinvikt or ArtbestMaxvikt
            // skips that bound; both bounds are reported for one fish only when the minimum
            // exceeds the maximum.
            if (totalWeightInKg < lowerArtbestammningLimit)
            {
                validationResultList.Add(new IndividValidationResult
                {
                    Title = BusinessRulesTitles.ValidateIndivid,
                    Message = BusinessRulesMessages.ViktenArUnderGransvardetIndivid(IndividProvTyp.Totalvikt.GetDisplayName(), totalWeightInKg, lowerArtbestammningLimit.Value),
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = rule,
                    IndividProvTyp = IndividProvTyp.Totalvikt
                });
            }

            if (totalWeightInKg > upperArtbestammningLimit)
            {
                validationResultList.Add(new IndividValidationResult
                {
                    Title = BusinessRulesTitles.ValidateIndivid,
                    Message = BusinessRulesMessages.ViktenArOverGransvardetIndivid(IndividProvTyp.Totalvikt.GetDisplayName(), totalWeightInKg, upperArtbestammningLimit.Value),
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = rule,
                    IndividProvTyp = IndividProvTyp.Totalvikt
                });
            }

            if (somatiskaProvtyperForIndivid.Any())
            {
                // The largest of the recorded somatic weights, null when none is recorded; a null
                // maximum makes the comparison false.
                var somatiskaViktMax = somatiskaProvtyperForIndivid.Select(w => GetValueForProvtyp((IndividProvTyp)w.Id, individ)).Max();
                // Compared in the stored units of both values, before any conversion; equal values
                // already warn. Example: a total of 500 and a somatic maximum of 500 warns.
                if (somatiskaViktMax >= totalVikt)
                {
                    validationResultList.Add(new IndividValidationResult
                    {
                        Title = BusinessRulesTitles.ValidateIndivid,
                        Message = BusinessRulesMessages.TotalviktIsLessThanSomatiskvikt(somatiskaViktMax.GramToKg(), totalVikt.Value.GramToKilo()),
                        Succeeded = false,
                        ValidationSeverity = ValidationSeverity.Warning,
                        Rule = rule,
                        IndividProvTyp = IndividProvTyp.SomatiskaVikt
                    });
                }
            }

            const double tolerance = 0.3;
            const int setZeroAsDefault = 0;

            // Unlike the other branch, missing factors are not defaulted to 0 here but are
            // detected through HasValue.
            if (totalWeightInKg == setZeroAsDefault || length == setZeroAsDefault || !faktorA.HasValue || !faktorB.HasValue)
            {
                return;
            }

            if ((double)totalWeightInKg > CalculateWeight((double)length, (double)faktorA, (double)faktorB) * (1 + tolerance) ||
                (double)totalWeightInKg < CalculateWeight((double)length, (double)faktorA, (double)faktorB) * (1 - tolerance))
            {
                // Recomputes the prediction for the message; the 30 passed with it matches the 0.3
                // tolerance above.
                var result = CalculateWeight((double)length, (double)faktorA, (double)faktorB);
                validationResultList.Add(new IndividValidationResult
                {
                    Title = BusinessRulesTitles.ValidateIndivid,
                    Message = BusinessRulesMessages.WeightAnomalyTotalIndivid(totalWeightInKg, (decimal)result, 30),
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Warning,
                    Rule = rule,
                    IndividProvTyp = IndividProvTyp.SomatiskaVikt
                });
            }
        }
    }
}
