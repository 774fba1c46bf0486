using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Validation;

/// <summary>
/// Определяет свойства RegexValidationRule, используемые в качестве контейнера.
/// </summary>
[Serializable]
public class PropertyRegexValidationRule : PropertyValidationRule
{
    private string? expression = string.Empty;
    private bool caseInsensitive;

    /// <summary>Получает или задает флаг, определяющий существование в проекте RegexValidationRule или его отсутствие.</summary>
    /// <returns>Значение true, если проект включает RegexValidationRule; в противном случае — значение false.</returns>
    public override bool IsEnabled
    {
        // A blank expression disables the rule even when the flag is set, so reading IsEnabled can
        // differ from what was last assigned.
        get => base.IsEnabled && !string.IsNullOrWhiteSpace(expression);
        set => base.IsEnabled = value;
    }

    /// <summary>Получает или задает регулярное выражение для проверки.</summary>
    /// <returns>Регулярное выражение для проверки.</returns>
    [JsonPropertyName("expr")]
    public string? Expression
    {
        get => expression;
        set => expression = value;
    }

    /// <summary>Получает или задает значение, определяющее, должно ли свойству Expression присваиваться регистронезависимое значение или регистрозависимое значение.</summary>
    /// <returns>Значение true, если свойству Expression присваивается регистронезависимое значение; в противном случае — значение false.</returns>
    [JsonPropertyName("ci")]
    public bool CaseInsensitive
    {
        get => caseInsensitive;
        set => caseInsensitive = value;
    }

    /// <summary>Определяет, существуют (false) или нет (true) свойства PropertyRegexValidationRule в проекте.</summary>
    /// <returns>Значение true, если проект не содержит свойства PropertyRegexValidationRule; в противном случае — значение false.</returns>
    [JsonIgnore]
    public override bool IsEmpty => base.IsEmpty && string.IsNullOrEmpty(Expression);

    /// <summary>Возвращает строковое представление текущего объекта.</summary>
    /// <returns>Строковое представление текущего объекта.</returns>
    public override string ToString()
    {
        // Shows the expression when enabled, otherwise "No"; a trailing "*" marks a condition.
        return (IsEnabled ? Expression ?? "" : "No") + (string.IsNullOrWhiteSpace(Condition) ? "" : "*");
    }
}
