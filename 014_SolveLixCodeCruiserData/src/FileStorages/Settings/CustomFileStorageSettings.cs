/*
 * Settings for a custom storage: a type name plus free string key/value pairs, with Type fixed to
 * Custom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;

namespace SolveLix.CodeCruiser.Data.FileStorages.Settings;

[Serializable]
public sealed class CustomFileStorageSettings : IFileStorageSettings
{
    private string _typeName;
    private readonly Dictionary<string, string> _keyValuePairs;

    #region Instance Constructors

    public CustomFileStorageSettings()
    {
        _keyValuePairs = new Dictionary<string, string>();
    }

    private CustomFileStorageSettings(CustomFileStorageSettings origin)
    {
        _typeName = origin._typeName;
        // A new dictionary is built, so adding or removing pairs on the clone leaves the origin
        // unchanged. Keys and values are strings and need no deeper copy.
        _keyValuePairs = origin._keyValuePairs.ToDictionary(
            p => p.Key,
            p => p.Value);
    }

    #endregion

    #region Implementation of interfaces

    public FileStorageType Type => FileStorageType.Custom;

    public string TypeName
    {
        get => _typeName;
        set => _typeName = value;
    }

    /// <summary>
    /// The property has no setter, so Populate lets the JSON deserializer add entries to the
    /// dictionary made by the constructor instead of replacing it.
    /// </summary>
    [System.Text.Json.Serialization.JsonObjectCreationHandling(System.Text.Json.Serialization.JsonObjectCreationHandling.Populate)]
    public Dictionary<string, string> KeyValuePairs => _keyValuePairs;

    public IFileStorageSettings Clone()
    {
        return new CustomFileStorageSettings(this);
    }

    #endregion
}
