/*
 * Describes one notification channel whose settings object also decides its type. A new notifier
 * starts with e-mail settings. Changing Type swaps in fresh default settings of the new kind,
 * while assigning Settings directly changes the type to whatever those settings report.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Notifiers;
using SolveLix.CodeCruiser.Data.Notifiers.Settings;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters;
using SolveLix.Common;
using SolveLix.Data;

namespace SolveLix.CodeCruiser.Data.Notifiers;

/// <summary>
/// A way the generated application sends notifications (e-mail, SMS or custom code).
/// </summary>
[Serializable]
public sealed class Notifier : BaseTreeItemModel, INotifier
{
    private INotifierSettings _settings;

    public Notifier()
    {
        _settings = CreateSettings(NotifierType.Email);
    }

    private Notifier(Notifier origin) : base(origin)
    {
        // The settings go through their own Clone.
        _settings = origin._settings.Clone();
    }

    /// <summary>
    /// Setting another type replaces the settings with fresh ones of that kind.
    /// </summary>
    [JsonIgnore]
    public NotifierType Type
    {
        get => _settings.Type;
        set
        {
            // Setting the current type keeps the existing settings; any other type discards them.
            if (Type == value)
                return;

            _settings = CreateSettings(value);
        }
    }

    [NotifierSettingsJsonConverter]
    public INotifierSettings Settings
    {
        get => _settings;
        set => _settings = value;
    }

    [JsonIgnore]
    public string CodeName => NameNormalization.Direct(Name);

    public Notifier Clone() => new Notifier(this);

    internal static INotifierSettings CreateSettings(NotifierType type)
    {
        // Throws for a type outside Custom, Email and Sms.
        return type switch
        {
            NotifierType.Custom => new CustomNotifierSettings(),
            NotifierType.Email => new EmailNotifierSettings(),
            NotifierType.Sms => new SmsNotifierSettings(),
            _ => throw new ArgumentOutOfRangeException(nameof(type))
        };
    }
}
