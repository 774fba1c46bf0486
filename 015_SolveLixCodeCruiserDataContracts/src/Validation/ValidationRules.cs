/*
 * Groups a component's required, regex and unique rules, each of them optional, and reports
 * whether the set holds anything.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Validation;

/// <summary>
/// Определяет все правила валидации для компонента ввода.
/// </summary>
public sealed class ValidationRules
{
    public PropertyValidationRule? Required { get; set; }

    public PropertyRegexValidationRule? Regex { get; set; }

    public PropertyValidationRule? Unique { get; set; }

    /// <summary>
    /// True only when each rule is null or itself empty: Required null, Regex empty and Unique null
    /// gives true, while any non-empty rule gives false.
    /// </summary>
    [JsonIgnore]
    public bool IsEmpty => Required?.IsEmpty switch
    {
        false => false,
        _ => Regex?.IsEmpty switch
        {
            false => false,
            _ => Unique?.IsEmpty != false
        }
    };
}
