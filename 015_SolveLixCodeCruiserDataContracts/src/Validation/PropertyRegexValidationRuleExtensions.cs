/*
 * Yields a rule's regex only when the rule exists, is enabled and has a non-blank expression;
 * otherwise it yields null.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Validation;

public static class PropertyRegexValidationRuleExtensions
{
    public static string? GetEffectiveExpression(this PropertyRegexValidationRule? value)
    {
        return value == null || !value.IsEnabled || string.IsNullOrWhiteSpace(value.Expression) ? null : value.Expression;
    }
}
