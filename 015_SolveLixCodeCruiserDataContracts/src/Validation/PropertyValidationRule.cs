using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Validation;

/// <summary>
/// Содержит сведения о проверке ввода для компонента ввода.
/// </summary>
[Serializable]
public class PropertyValidationRule
{
    private string? message = string.Empty;
    private string? condition = string.Empty;

    /// <summary>
    /// Получает или задает значение, определяющее, включен ли element ValidationRule.
    /// </summary>
    /// <returns>Значение true, если element ValidationRule включен; в противном случае — значение false.</returns>
    [JsonPropertyName("enabled")]
    public virtual bool IsEnabled { get; set; }

    /// <summary>
    /// Gets or sets the message to display when validation fails.
    /// </summary>
    /// <returns>The message to display.</returns>
    [JsonPropertyName("msg")]
    [JsonInclude]
    internal string? MessageForSerialization
    {
        // An empty message is left out of the JSON; a missing one loads back as an empty string
        // rather than null.
        get => string.IsNullOrEmpty(Message) ? null : Message;
        set => Message = value ?? "";
    }

    [JsonPropertyName("cond")]
    [JsonInclude]
    internal string? ConditionForSerialization
    {
        // An empty condition is left out of the JSON; a missing one loads back as an empty string
        // rather than null.
        get => string.IsNullOrEmpty(Condition) ? null : Condition;
        set => Condition = value ?? "";
    }

    /// <summary>
    /// Получает или задает сообщение, отображаемое при сбое проверки.
    /// </summary>
    /// <returns>Отображаемое сообщение.</returns>
    [JsonIgnore]
    public string? Message
    {
        get => message;
        set => message = value;
    }

    /// <summary>
    ///     Условие, которое должно быть обработано перед запуском проверки; обычно задается именем свойства в формате
    ///     ObjectName.PropertyName.
    /// </summary>

    [JsonIgnore]
    public string? Condition
    {
        get => condition;
        set => condition = value;
    }

    [JsonIgnore]
    public bool HasCondition => !string.IsNullOrWhiteSpace(Condition);

    /// <summary>
    /// Gets the value indicating whether current ValidationRule instance is present or missed in a project.
    /// </summary>
    /// <returns>true if the ValidationRule is missed; otherwise, false.</returns>
    [JsonIgnore]
    public virtual bool IsEmpty => !IsEnabled && string.IsNullOrEmpty(Message) && !HasCondition;

    /// <summary>
    /// Returns a String that represents the current object.
    /// </summary>
    /// <returns>A String that represents the current object.</returns>
    public override string ToString() => (IsEnabled
        ? "Yes"
        : "No") + (string.IsNullOrWhiteSpace(Condition)
        ? ""
        : "*");
}
