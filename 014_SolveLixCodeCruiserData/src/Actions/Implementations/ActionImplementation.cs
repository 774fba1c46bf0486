/*
 * Holds the base definition of an action: its parameters, result type, display texts, image,
 * can-execute condition and MCP flag. Subclasses build copies through the protected copy
 * constructor. Parameters are kept in a private list that is wrapped on demand by an AdvList built
 * with AddNewParameter, which stamps a parameter with the next value of a per-action index
 * counter. JSON goes through internal shadow properties that leave defaults out on write and turn
 * missing values back into defaults on read. The can-execute clause is converted between runtime
 * and JSON link forms in BeforeJsonSerialization and AfterJsonDeserialization. CleanUp then clears
 * the mode flag and the temporary filter set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Common;
using SolveLix.Data;
using SolveLix.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters.Expressions;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Actions.Implementations;

[Serializable]
public abstract class ActionImplementation : SecuredBaseTreeItemModel, IActionImplementation, ISysObject, IParametersHolder, ICustomJsonSerializable<Module>
{
    protected ActionImplementation()
    {
        _parameters = new List<ActionImplementationParameter>();
    }

    protected ActionImplementation(ActionImplementation origin) : base(origin)
    {
        // Each parameter is cloned, so editing the copy's parameters leaves the origin's objects
        // untouched. The index counter is copied so that new parameters in the copy keep numbering
        // after the existing ones. _guid is not assigned here, so the copy keeps the new Guid from
        // the field initializer.
        _parameters = origin._parameters.Select(p => p.Clone()).ToList();
        _description = origin._description;
        _displayName = origin._displayName;
        _resultDataType = origin._resultDataType;
        _confirmMessage = origin._confirmMessage;
        _imageLink = origin._imageLink;
        _nextPropertiesUniqueIndex = origin._nextPropertiesUniqueIndex;
        _canExecuteClause = origin._canExecuteClause;
        _mcpEnabled = origin._mcpEnabled;
    }

    private Guid _guid = Guid.NewGuid();
    private string? _description;
    private readonly List<ActionImplementationParameter> _parameters;
    private string? _displayName;
    private DataTypeHandle _resultDataType;
    private string? _confirmMessage;
    private bool _mcpEnabled;
    private ResImagePackLink _imageLink;
    private int _nextPropertiesUniqueIndex;
    private string? _canExecuteClause;
    /// <summary>
    /// This is true only between BeforeJsonSerialization and CleanUp, and only ConfirmMessage reads
    /// it.
    /// </summary>
    [NonSerialized] 
    [JsonIgnore]
    private bool _jsonSerializationMode;

    [JsonPropertyName("title")]
    [JsonInclude]
    internal string DisplayNameForSerialization
    {
        get => this.GetDisplayNameSerializationValue();
        // Goes through the DisplayName setter, so HandleBeforeSetDisplayName also applies to
        // values read from JSON.
        set => DisplayName = value;
    }

    [JsonPropertyName("desc")]
    [JsonInclude]
    internal string? DescriptionForSerialization
    {
        get => this.GetDescriptionSerializationValue();
        // Assigns the field directly, skipping the blank-to-null handling of the Description
        // setter.
        set => _description = value;
    }
  
    [JsonPropertyName("$datatype_return")]
    [JsonInclude]
    internal DataTypeHandle? ResultDataTypeForSerialization
    {
        get => ResultDataType.IsEmpty || ResultDataType == StandardDataTypes.Void ? null : ResultDataType;
        set => ResultDataType = value ?? StandardDataTypes.Void;
    }

    [JsonPropertyName("img")]
    [JsonInclude]
    internal ResImagePackLink? ImageLinkForSerialization
    {
        // The default image is written as null, and reading null restores
        // ResImagePackLink.Default.
        get => ImageLink.IsDefault ? null : ImageLink;
        set => ImageLink = value ?? ResImagePackLink.Default;
    }

    /// <summary>
    /// Filled only by BeforeJsonSerialization, and read back in AfterJsonDeserialization. Its
    /// backing field is excluded from binary serialization.
    /// </summary>
    [JsonPropertyName("canExecCond")]
    [RawFilterSetJsonConverter]
    [JsonInclude]
    [field: NonSerialized]
    internal FilterSet? CanExecuteClauseForSerialization { get; set; }

    [JsonPropertyName("confirmMsg")]
    public string? ConfirmMessage
    {
        // While JSON serialization is running, blank text reads as null. Outside it, the stored
        // value is returned as is.
        get => _jsonSerializationMode && string.IsNullOrWhiteSpace(_confirmMessage) ? null : _confirmMessage;
        set => _confirmMessage = string.IsNullOrWhiteSpace(value) ? null : value;
    }

    [JsonPropertyOrder(35)]
    [JsonPropertyName("mcpEnabled")]
    [JsonInclude]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public bool McpEnabled
    {
        get => _mcpEnabled;
        set => _mcpEnabled = value;
    }

    [JsonPropertyOrder(20)]
    [JsonPropertyName("params")]
    [ListAsObjectJsonConverter(typeof(ActionImplementationParameter))]
    [JsonInclude]
    internal List<ActionImplementationParameter>? ParametersForSerialization
    {
        // The raw list is passed to NullIfEmpty.
        get => _parameters.NullIfEmpty();
        // Appends through the Parameters wrapper rather than replacing the list, so values read
        // from JSON are added to the existing _parameters.
        set => Parameters.AddRange(value);
    }

    [JsonIgnore]
    public AdvList<ActionImplementationParameter> Parameters
    {
        // The wrapper is created on first access and cached. Its field is non-serialized, so after
        // binary deserialization it is rebuilt on the next access over the restored _parameters.
        get => _parametersList ?? (_parametersList = new AdvList<ActionImplementationParameter>(
                    _parameters, AddNewParameter));
    }

    [NonSerialized]
    private AdvList<ActionImplementationParameter>? _parametersList;

    [JsonIgnore]
    public Guid Guid
    {
        get => _guid;
        set => _guid = value;
    }

    [JsonIgnore]
    public string? Description
    {
        get => _description;
        set => _description = string.IsNullOrWhiteSpace(value) ? null : value;
    }

    [JsonIgnore]
    public DataTypeHandle ResultDataType
    {
        get => _resultDataType;
        set => _resultDataType = value;
    }

    [JsonIgnore]
    public string? DisplayName
    {
        // When no display name is stored, this falls back to Name.
        get => string.IsNullOrEmpty(_displayName) 
            ? Name
            : _displayName;

        set => _displayName = this.HandleBeforeSetDisplayName(value);
    }

    [JsonIgnore] 
    public bool HasCanExecuteClause => !string.IsNullOrEmpty(CanExecuteClause);

    [JsonIgnore] 
    public bool HasResultDataType => !ResultDataType.IsEmpty;

    [JsonIgnore]
    public virtual ResImagePackLink ImageLink { get => _imageLink; set => _imageLink = value; }

    [JsonIgnore] 
    public string? CanExecuteClause
    {
        get => _canExecuteClause;
        set => _canExecuteClause = value;
    }

    [JsonIgnore] 
    public string CodeName => Name.ToPascalCase();

    /// <summary>
    /// Takes the next counter value: with the counter at 3, the parameter gets UniqueIndex 4. It
    /// always returns true.
    /// </summary>
    private bool AddNewParameter(ActionImplementationParameter parameter)
    {
        parameter.UniqueIndex = NextUniquePropertyIndex();
        return true;
    }

    SysObjectType ISysObject.Type => SysObjectType.Action;

    IReadOnlyCollection<IActionImplementationParameter> IActionImplementation.Parameters => Parameters;

    protected internal sealed override SecurityObject CreateSecurityObject()
        => new SecurityObject(SecurityPermission.Execute).SetAutoGenerated(SecurityPermission.Execute, true);

    public abstract IActionImplementation Clone();

    public abstract IReadOnlyCollection<ExpressionLink> GetLeftMembers(IGlobalExpressionLinksManager linksManager);

    public abstract IEnumerable<TypedExpressionLink> GetRightLinks(IGlobalExpressionLinksManager linksManager);

    protected abstract FilterJsonSerializationContext GetFilterSetSerializationContext(Module context, LinkContext search,LinkContext filter);

    protected int NextUniquePropertyIndex()
    {
        // Pre-increment, so the first index handed out on a fresh action is 1.
        return ++_nextPropertiesUniqueIndex;
    }

    public void RestoreUniquePropertyIndexCounter()
    {
        // Sets the counter to the highest existing index, or 0 when there are no parameters, so
        // the next one is max + 1. For example, indexes 2 and 5 set it to 5, and the next
        // parameter gets 6.
        _nextPropertiesUniqueIndex = Parameters.Any() ? Parameters.Max(p => p.UniqueIndex) : 0;
    }

    int IParametersHolder.GetParameterIndex(IInputMember inputMember)
    {
        // Only ActionParameterInputMember is accepted. The result is the parameter's position in
        // _parameters, or -1 from IndexOf if it is not in this action.
        return inputMember switch
        {
            ActionParameterInputMember { Value: var parameter } => _parameters.IndexOf((ActionImplementationParameter)parameter),
            _ => throw new ArgumentOutOfRangeException(nameof(inputMember))
        };
    }


    void ICustomJsonSerializable<Module>.BeforeJsonSerialization(Module context)
    {
        _jsonSerializationMode = true;
        if (CanExecuteClause != null)
        {
            // Converts the clause from runtime link form into JSON link form.
            var clauseFilterSet = GetFilterSetSerializationContext(context, Links.Runtime, Links.Json);
            CanExecuteClauseForSerialization = clauseFilterSet.Before(CanExecuteClause);
        }
        
    }

    void ICustomJsonSerializable<Module>.AfterJsonDeserialization(Module context, JsonSerializerOptions options)
    {
        if (CanExecuteClauseForSerialization != null)
        {
            var clauseFilterSet = GetFilterSetSerializationContext(context, Links.Json, Links.Runtime);
            CanExecuteClause = clauseFilterSet.After(CanExecuteClauseForSerialization, options);
        }
    }


    void ICustomJsonSerializable<Module>.CleanUp()
    {
        _jsonSerializationMode = false;
        // Without this reset, ConfirmMessage would keep reporting blank text as null after
        // serialization ends.
        CanExecuteClauseForSerialization = null;
    }
}
