/*
 * Describes one action parameter: its name, data type, usage flags (Action by default), payload
 * flag and a unique index assigned by the owning action. Names are turned into camelCase on both
 * get and set, and CodeName is camelCase as well. GetUniqueIndex returns either the numeric index
 * or the name as the parameter's key.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Common;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Link;

namespace SolveLix.CodeCruiser.Data.Actions.Implementations;

[Serializable]
// ReSharper disable once InconsistentNaming
public sealed class ActionImplementationParameter : TypedBase, IActionImplementationParameter
{
    public ActionImplementationParameter()
    {
    }

    public ActionImplementationParameter(string name, DataTypeHandle dataType, bool sendAsContent)
    {
        Name = name;
        DataType = dataType;
        SendAsContent = sendAsContent;
    }

    private ActionImplementationParameter(ActionImplementationParameter origin) : base(origin)
    {
        _usage = origin._usage;
        _sendAsContent = origin._sendAsContent;
        // The copy keeps the origin's UniqueIndex, so both resolve to the same key from
        // GetUniqueIndex.
        _uniqueIndex = origin._uniqueIndex;
    }

    private ActionParameterUsingType _usage = ActionParameterUsingType.Action;
    private bool _sendAsContent;
    private int _uniqueIndex;

    [JsonIgnore]
    public override string Name
    {
        // Normalizes on read as well as on write, so Name is always passed through
        // GetNormalizedName.
        get => GetNormalizedName(base.Name);
        set => base.Name = GetNormalizedName(value);
    }

    public ActionParameterUsingType Usage
    {
        get => _usage;
        set => _usage = value;
    }
    
    [JsonPropertyName("payload")]
    public bool SendAsContent
    {
        get => _sendAsContent;
        set => _sendAsContent = value;
    }

    [JsonIgnore]
    public override LinkType Type => LinkType.ActionParameter;

    /// <summary>
    /// Not written to JSON. The owning action sets it when a parameter is added.
    /// </summary>
    [JsonIgnore]
    internal int UniqueIndex
    {
        get => _uniqueIndex;
        set => _uniqueIndex = value;
    }

    /// <summary>
    /// Any other enum value throws ArgumentOutOfRangeException.
    /// </summary>
    public string GetUniqueIndex(UniqueIndexType type) =>
        type switch
        {
            UniqueIndexType.UniqueIndx => UniqueIndex.ToString(),
            UniqueIndexType.UniqueName => Name,
            _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
        };

    [JsonIgnore]
    public override string CodeName => Name.ToCamelCase();

    /// <summary>
    /// A null or empty name becomes string.Empty, never null.
    /// </summary>
    public override string GetNormalizedName(string originalName) => 
        !string.IsNullOrEmpty(originalName) 
            ? originalName.ToCamelCase() 
            : string.Empty;

    public ActionImplementationParameter Clone() => new(this);
}
