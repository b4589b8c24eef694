/*
 * Holds observation-point rules: a station-number range (B001), coordinate bounds (B002), unique
 * observation numbers (B003) and the check that any observation is chosen (B031). It also converts
 * between degree-minute strings and decimal degrees. CheckIfValidCoordinate uses
 * ConvertDegMinToDegDecimal for its last bound, and ConvertDegDecToDegMinStr turns a decimal back
 * into the same three parts. ValidateObservation runs only B031. Rule ids are read by reflection
 * from the BusinessRules attribute of the running method.
 */
using KREG.BusinessRules.Common;
using KREG.Common.Enums;
using KREG.Models;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace KREG.BusinessRules.Rules
{
    public static class BusinessRulesPlanObservation
    {
        [BusinessRules("B001")]
        public static ValidationResult CheckIfRepresentativePoint(int stationNumber)
        {
            // The success result has no Rule or Title; only a failure reads and carries B001.
            ValidationResult validationResultOne = new ValidationResult { Succeeded = true };

            // Passes for 951 to 1000 inclusive: 950 fails, 1000 passes.
            if (stationNumber > 950 && stationNumber <= 1000)
            {
                return validationResultOne;
            }

            var rule = GetRule(MethodBase.GetCurrentMethod());

            return new ValidationResult
            {
                Title = BusinessRulesTitles.RepresentativPunkt,
                Succeeded = false,
                Message = BusinessRulesMessages.ThisIsNotARepresentivePoint,
                Rule = rule
            };
        }

        [BusinessRules("B002")]
        public static ValidationResult CheckIfValidCoordinate(string degStr, string minStr, string minDecStr)
        {
            // The parts are parsed as whole numbers, so a blank or non-numeric part throws instead
            // of failing the rule. minDec holds thousandths of a minute.
            int deg = int.Parse(degStr);
            int min = int.Parse(minStr);
            int minDec = int.Parse(minDecStr);

            var rule = GetRule(MethodBase.GetCurrentMethod());

            // Unlike B001, the success result here carries the rule id.
            var validationResult = new ValidationResult { Succeeded = true, Rule = rule };

            //om graden = 90 och minuterna eller decimalerna är större än 0, false
            if (deg == 90 && (min > 0 || minDec > 0))
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.CoordinateValue,
                    Succeeded = false,
                    Message = BusinessRulesMessages.CoordinateValueOutOfRange,
                    Rule = rule
                };
            }

            //om minuterna är större än 60, false
            if(min > 60)
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.CoordinateValue,
                    Succeeded = false,
                    Message = BusinessRulesMessages.CoordinateValueOutOfRange,
                    Rule = rule
                };
            }

            //om minuterna = 60 OCH decimalerna är större än noll = false
            if (min == 60 && minDec > 0)
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.CoordinateValue,
                    Succeeded = false,
                    Message = BusinessRulesMessages.CoordinateValueOutOfRange,
                    Rule = rule
                };
            }

            //om värdet i grader decimalt är större än 90 = false
            if (BusinessRulesPlanObservation.ConvertDegMinToDegDecimal(degStr, minStr, minDecStr) > 90)
            {
                // Reached when the degrees alone exceed 90, since the earlier checks only look at
                // exactly 90 and at the minutes. "91", "00", "000" gives 91.0 and fails, while
                // "89", "60", "000" gives exactly 90 and passes.
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.CoordinateValue,
                    Succeeded = false,
                    Message = BusinessRulesMessages.CoordinateValueOutOfRange,
                    Rule = rule
                };
            }

            return validationResult;
        }

        [BusinessRules("B003")]
        public static ValidationResult CheckIfObsNrIsAllowed(int obsNr, IEnumerable<AdwStation> availableStations, IEnumerable<KregObservation> choosenObservations)
        {
            // The id is read up front because both the success and the failure carry it.
            var rule = GetRule(MethodBase.GetCurrentMethod());

            ValidationResult validationResult = new ValidationResult { Succeeded = true, Rule = rule };

            // A number is taken if any already chosen observation or any available station uses
            // it, so observation numbers and station numbers share one range.
            if (choosenObservations.Any(o => o.Nr == obsNr) || availableStations.Any(s => s.StnNr == obsNr))
            {
                validationResult = new ValidationResult
                {
                    Title = BusinessRulesTitles.ObservationNumber,
                    Succeeded = false,
                    Message = BusinessRulesMessages.ObsNrIsNotUniqe,
                    Rule = rule
                };
            }

            return validationResult;
        }

        [BusinessRules("B004")]
        public static decimal ConvertDegMinToDegDecimal(string deg, string min, string minDec)
        {
            // Adds degrees to minutes over 60, with minDec as thousandths of a minute. "57", "30",
            // "500" gives 57 + 30.5 / 60 = 57.50833... decimal.Parse uses the current culture.
            return decimal.Parse(deg) + ((((decimal.Parse(min) + decimal.Parse(minDec) / 1000)) / 60));
        }

        public static string ConvertDegDecToDegMinStr(decimal degdec)
        {
            // Splits the value into whole degrees, whole minutes and thousandths of a minute,
            // giving "DD MM.mmm". 57.508333 yields degrees 57, minutes 30 and a remainder that
            // rounds to 500, so "57 30.500". Degrees and minutes under 10 get one leading zero, as
            // in "05".
            decimal deg = decimal.Truncate(degdec);
            string degStr = deg < 10 || deg == 0m ? "0" + deg.ToString() : deg.ToString();

            decimal min = decimal.Truncate((degdec - deg) * 60);
            string minStr = min < 10 || min == 0m ? "0" + min.ToString() : min.ToString();

            // decimal.Round without a mode rounds an exact half to the even value.
            decimal minDec = decimal.Round((((degdec - deg) * 60) - min) * 1000);
            // Pads the thousandths to three digits: 5 becomes "005" and 50 becomes "050".
            string minDecStr = minDec == 0m ? "000" : minDec < 10 ? "00" + minDec.ToString() : minDec < 100 ? "0" + minDec.ToString() : minDec.ToString();

            return degStr + " " + minStr + "." + minDecStr;
        }

        public static IEnumerable<ValidationResult> ValidateObservation(ICollection<KregObservation> observationer)
        {
            // Only B031 runs here; the other rules in this class are not part of this call.
            return new List<ValidationResult> { CheckIfAnyObseravtionsIsChoosen(observationer) };
        }

        [BusinessRules("B031")]
        private static ValidationResult CheckIfAnyObseravtionsIsChoosen(ICollection<KregObservation> observationer)
        {
            var rule = GetRule(MethodBase.GetCurrentMethod());

            var observationValidationResult = new ValidationResult
            {
                Title = BusinessRulesTitles.Observation,
                Succeeded = true,
                ValidationSeverity = ValidationSeverity.Advise,
                Rule = rule
            };

            // Null and empty both fail as Error; a pass is reported with Advise severity.
            if (observationer == null || !observationer.Any())
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.Observation,
                    Message = BusinessRulesMessages.NoObservationIsChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = rule
                };
            }

            return observationValidationResult;
        }

        private static string GetRule(MethodBase method)
        {
            // Takes the first BusinessRulesAttribute, inherited ones included, and throws when the
            // method carries none.
            return ((BusinessRulesAttribute)method.GetCustomAttributes(typeof(BusinessRulesAttribute), true)[0]).Id;
        }
    }
}
