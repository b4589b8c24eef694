using KREG.BusinessRules.Common;
using System.Collections.Generic;

namespace KREG.BusinessRules.Rules
{
    /// <summary>
    /// Business rules for target pictures. Each rule method carries a BusinessRules attribute that
    /// holds its rule id.
    /// </summary>
    public class BusinessRulesMalbilder
    {        
        #region Rules

        /// <summary>
        /// Kontrollerar att andel/akumulerat fångat i fiske uppfyller målet
        /// </summary>
        /// <param name="saved">Sparad totsumma i fiske</param>
        /// <param name="target">Totalt mål för fiske (hela eller provtagna hanar/honor)</param>
        [BusinessRules("B033")]
        public static bool SavedFishSatisfiesTotalTarget(int saved, int target, bool genderDistribution)
        {
            if (genderDistribution == false)
                return saved >= target;
            return saved >= target;
        }
        #endregion
        #region Methods


        /// <summary>
        /// A new list is built on every call, so a caller may change the result without affecting
        /// other callers.
        /// </summary>
        public static IEnumerable<int> GetListOfWightProvtyper()
        {
            return new List<int>()
            {            
                1,
                2,
                3,
                4,
                7
            };
        }
        #endregion
    }
}
