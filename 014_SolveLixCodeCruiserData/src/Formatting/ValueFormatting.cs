/*
 * Describes one named value format: a display name, a description, a format string and two lists
 * of data type handles. One list holds the types the format supports, the other the types it is
 * the default for. Each list is created on first access through its Coll property, and a public
 * AdvList is built lazily from it and cached in a non-serialized field. JSON uses the internal
 * properties with short names, so the AdvList properties never reach the output.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Formatting;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Data;

namespace SolveLix.CodeCruiser.Data.Formatting;

[Serializable]
public class ValueFormatting : BaseTreeItemModel, IValueFormatting, IDisplayedObject
{
    private string _displayName;
    private string _description;
    private string _format;
    private List<DataTypeHandle> _supportedDataTypes;
    private List<DataTypeHandle> _defaultForDataTypes;

    /// <summary>
    /// These fields are not serialized. SupportedDataTypes and DefaultForDataTypes rebuild them on
    /// demand after deserialization or copying.
    /// </summary>
    [NonSerialized] private AdvList<DataTypeHandle> _supportedDataTypesAdvList;
    [NonSerialized] private AdvList<DataTypeHandle> _defaultForDataTypesAdvList;

    #region Instance Constructors

    public ValueFormatting()
    {
    }

    public ValueFormatting(ValueFormatting origin)
        : base(origin)
    {
        _displayName = origin._displayName;
        _description = origin.Description;
        _format = origin._format;
        // A null list stays null in the copy. Otherwise a new list holds the same handles, so
        // adding or removing items on either side does not affect the other.
        if (origin._supportedDataTypes != null)
        {
            _supportedDataTypes = new List<DataTypeHandle>(origin._supportedDataTypes);
        }
        if (origin._defaultForDataTypes != null)
        {
            _defaultForDataTypes = new List<DataTypeHandle>(origin._defaultForDataTypes);
        }
    }
    #endregion

    #region Implementation of interfaces

    [JsonPropertyName("title")]
    [JsonInclude]
    internal string DisplayNameForSerialization
    {
        get => this.GetDisplayNameSerializationValue();
        // The setter goes through DisplayName, so HandleBeforeSetDisplayName also runs on values
        // read from JSON.
        set => this.DisplayName = value;
    }

    [JsonPropertyName("desc")]
    [JsonInclude]
    internal string DescriptionForSerialization
    {
        get => this.GetDescriptionSerializationValue();
        // Writes the field directly, which has the same effect as the plain Description setter.
        set => this._description = value;
    }

    [JsonIgnore]
    public string DisplayName
    {
        get => _displayName;
        set => _displayName = this.HandleBeforeSetDisplayName(value);
    }

    [JsonIgnore]
    public string Description
    {
        get => _description;
        set => _description = value;
    }

    public string Format
    {
        get => _format;
        set => _format = value;
    }

    [JsonPropertyName("supportedTypes")]
    [JsonInclude]
    internal List<DataTypeHandle> SupportedDataTypesColl
    {
        // Creates and keeps an empty list when none exists, so serialization writes supportedTypes
        // as a list, not null.
        get => _supportedDataTypes ?? (_supportedDataTypes = new List<DataTypeHandle>());
        set => _supportedDataTypes = value;
    }

    [JsonPropertyName("defaultForTypes")]
    [JsonInclude]
    internal List<DataTypeHandle> DefaultForDataTypesCollForSerialization
    {
        // Unlike the other list getters, this one never creates the backing list.
        get => _defaultForDataTypes.NullIfEmpty();
        set => _defaultForDataTypes = value;
    }

    internal List<DataTypeHandle> DefaultForDataTypesColl
    {
        get => _defaultForDataTypes ?? (_defaultForDataTypes = new List<DataTypeHandle>());
        set => _defaultForDataTypes = value;
    }

    [JsonIgnore]
    public AdvList<DataTypeHandle> SupportedDataTypes
    {
        // Created on first access and then kept. A later assignment to SupportedDataTypesColl does
        // not rebuild it.
        get => _supportedDataTypesAdvList ?? (_supportedDataTypesAdvList =
            new AdvList<DataTypeHandle>(SupportedDataTypesColl));
    }

    [JsonIgnore]
    public AdvList<DataTypeHandle> DefaultForDataTypes
    {
        get => _defaultForDataTypesAdvList ?? (_defaultForDataTypesAdvList =
            new AdvList<DataTypeHandle>(DefaultForDataTypesColl));
    }

    #endregion

    #region Instance Methods

    public override string ToString()
    {
        // Example: a Name of Money and a Format of N2 give "Money, N2".
        return $"{Name}, {Format}";
    }

    public ValueFormatting Clone()
    {
        return new ValueFormatting(this);
    }

    #endregion
}
