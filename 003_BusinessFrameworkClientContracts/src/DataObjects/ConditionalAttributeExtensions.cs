using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using BusinessFramework.Client.Contracts.Utils;

namespace BusinessFramework.Client.Contracts.DataObjects
{
    public static class ConditionalAttributeExtensions
    {
        /// <summary>
        /// True without a condition; otherwise the condition (a predicate on "o", the target) is
        /// evaluated, and inverted when Negated is set.
        /// </summary>
        public static bool CheckCondition(this IConditionalAttribute attribute, object target)
        {
            if (string.IsNullOrWhiteSpace(attribute.Condition))
            {
                return true;
            }
            return ExpressionParser.CheckCondition(attribute.Condition, target) != attribute.Negated;
        }
    }
}
