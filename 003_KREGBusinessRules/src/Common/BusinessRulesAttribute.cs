/*
 * Marks a rule method with a rule id string, which the rule classes read back through reflection.
 */
using System;

namespace KREG.BusinessRules.Common
{
    [AttributeUsage(AttributeTargets.Method)]
    public class BusinessRulesAttribute : Attribute
    {
        public BusinessRulesAttribute(string id)
        {
            Id = id;
        }

        public string Id { get; }
    }
}
