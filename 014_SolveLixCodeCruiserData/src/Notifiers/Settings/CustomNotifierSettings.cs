/*
 * Holds the settings of a notifier backed by custom code, its type name and free key/value pairs,
 * and copies itself for cloned notifiers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Notifiers;

namespace SolveLix.CodeCruiser.Data.Notifiers.Settings;

/// <summary>
/// Settings of a notifier implemented by custom code: its type name and free key/value pairs.
/// </summary>
[Serializable]
public sealed class CustomNotifierSettings : INotifierSettings
{
    private string _typeName;
    private Dictionary<string, string> _keyValuePairs = new Dictionary<string, string>();

    public CustomNotifierSettings()
    {
    }

    private CustomNotifierSettings(CustomNotifierSettings origin)
    {
        _typeName = origin._typeName;
        // The copy gets a new dictionary with the same pairs, so later edits to one notifier's
        // pairs leave the other's alone.
        _keyValuePairs = origin._keyValuePairs.ToDictionary(p => p.Key, p => p.Value);
    }

    public NotifierType Type => NotifierType.Custom;

    public string TypeName
    {
        get => _typeName;
        set => _typeName = value;
    }

    public Dictionary<string, string> KeyValuePairs
    {
        get => _keyValuePairs;
        // A null assignment becomes an empty dictionary, so KeyValuePairs is never null.
        set => _keyValuePairs = value ?? new Dictionary<string, string>();
    }

    public INotifierSettings Clone()
    {
        return new CustomNotifierSettings(this);
    }
}
