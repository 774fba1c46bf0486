/*
 * Treats a null rule as disabled, so callers can test whether it is enabled without a null check.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Validation;

public static class PropertyValidationRuleExtensions
{
    public static bool GetEffectiveEnabled(this PropertyValidationRule? value)
    {
        return value is { IsEnabled: true };
    }
}
