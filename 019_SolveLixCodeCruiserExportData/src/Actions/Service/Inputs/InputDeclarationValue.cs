/*
 * Holds the generated text for one input: a plain value, an optional form for use after a caller's
 * prefix, and an optional condition.
 */
namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs
{
    public class InputDeclarationValue
    {
        public InputDeclarationValue(string value, string valueForUseWithPrefix, string condition)
        {
            Value = value;
            ValueForUseWithPrefix = valueForUseWithPrefix;
            // An empty condition is stored as null, so HasCondition and a null check on Condition
            // always agree.
            Condition = !string.IsNullOrEmpty(condition) ? condition : null;
        }

        public string Value { get; }
        public string ValueForUseWithPrefix { get; set; }
        public string Condition { get; }
        public bool HasCondition => !string.IsNullOrEmpty(Condition);
    }
}
