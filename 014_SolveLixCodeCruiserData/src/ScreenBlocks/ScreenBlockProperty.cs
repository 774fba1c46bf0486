using System;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Formatting;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters;
using SolveLix.Data;

namespace SolveLix.CodeCruiser.Data.ScreenBlocks;

/// <summary>
/// Base screen block property.
/// </summary>
[Serializable]
public abstract class ScreenBlockProperty : BaseTreeItemModel, IScreenBlockProperty, ISupportValueFormatting, ICustomJsonSerializable<ScreenBlockPropertyJsonSerializationContext>
{
    private string _displayName;

    private string _description;

    private IEntityField _entityProperty;

    private ValueFormatting _formatting;

    /// <summary>initializes a new instance of the <see cref="ScreenBlockProperty"/> class.</summary>
    protected ScreenBlockProperty()
    {
    }

    /// <summary>initializes a new instance of the <see cref="ScreenBlockProperty"/> class.</summary>
    protected ScreenBlockProperty(ScreenBlockProperty origin)
        : base(origin)
    {
        // The raw backing fields are copied, not the getters, so the clone does not turn inherited
        // fallback names into its own overrides.
        _displayName = origin._displayName;
        _description = origin._description;
        // This goes through the setter so that MemberForSerialization follows the copied binding.
        // The description is copied from its raw backing field above.
        EntityProperty = origin.EntityProperty;
        _formatting = origin._formatting;
    }

    /// <summary>The member path used for JSON serialization.</summary>
    [JsonPropertyOrder(-2)]
    [JsonPropertyName("$binding")]
    [JsonInclude]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    internal string MemberForSerialization { get; set; }

    [JsonPropertyOrder(-1)]
    [JsonPropertyName("title")]
    [JsonInclude]
    internal string DisplayNameForSerialization
    {
        // Reading goes through the serialization helper rather than DisplayName, so a fallback
        // title taken from the field is not written as if it were set on the property.
        get => this.GetDisplayNameSerializationValue();
        set => DisplayName = value;
    }

    [JsonPropertyOrder(-1)]
    [JsonPropertyName("desc")]
    [JsonInclude]
    internal string DescriptionForSerialization
    {
        // The value from JSON goes straight into the backing field, skipping the comparison with
        // the field description that the public setter makes.
        get => this.GetDescriptionSerializationValue();
        set => _description = value;
    }

    /// <summary>Gets and sets the value formatting.</summary>
    [JsonPropertyOrder(-1)]
    [JsonPropertyName("$format")]
    [ValueFormattingLinkJsonConverter]
    public ValueFormatting Formatting
    {
        get => _formatting;
        set => _formatting = value;
    }

    /// <summary>Gets and sets the name of the property.</summary>
    [JsonIgnore]
    public override string Name
    {
        // The name always comes from the bound field and the setter ignores every value, so
        // renaming has to go through the field.
        get => EntityProperty == null ? "<unknown>" : EntityProperty.Name;
        set
        {
            // do not allow change
        }
    }

    /// <summary>Gets and sets the display name.</summary>
    [JsonIgnore]
    public string DisplayName
    {
        get => !string.IsNullOrEmpty(_displayName) ? _displayName : GetDefaultDisplayName();
        // An empty stored name falls back to the bound field's display name on read, so the getter
        // never returns an empty string while a field with a display name is bound.
        set => _displayName = this.HandleBeforeSetDisplayName(value);
    }

    /// <summary>Gets and sets the source property this screen property is assigned to.</summary>
    [JsonIgnore]
    public IEntityField EntityProperty
    {
        get => _entityProperty;
        set
        {
            _entityProperty = value;

            // Assigning null leaves the old member name in place, so the binding is still written
            // to JSON. Use ClearEntityPropertyBinding to remove both.
            if (value != null)
                MemberForSerialization = value.Name;
        }
    }

    /// <summary>
    /// Clears the entity property binding. Use this to break pre-established bindings
    /// without relying on direct setting of the backing field.
    /// </summary>
    /// <remarks>
    /// This method sets both <see cref="_entityProperty"/> and <see cref="MemberForSerialization"/> to null,
    /// ensuring the binding is properly cleared without triggering any property setter side effects.
    /// </remarks>
    public void ClearEntityPropertyBinding()
    {
        _entityProperty = null;
        MemberForSerialization = null;
    }

    /// <summary>
    /// Gets the member name to use for binding resolution (from deserialized MemberForSerialization).
    /// </summary>
    [JsonIgnore]
    public string BindingMemberName => !string.IsNullOrWhiteSpace(MemberForSerialization)
            ? MemberForSerialization
            : null;

    /// <summary>
    /// Gets the effective entity property, resolving from the dataSource if needed.
    /// </summary>
    /// <param name="dataSource">The data source to resolve the field from.</param>
    /// <returns>The resolved IEntityField or null if not found.</returns>
    public IEntityField GetEffectiveEntityProperty(IDataSource dataSource)
    {
        // If we already have a property set, prefer to resolve it to the live field instance on the provided dataSource
        if (_entityProperty != null)
        {
            // Without a data source the stored field instance is kept as it is, so a property
            // bound before loading keeps that binding.
            if (dataSource != null)
            {
                // try to find an instance in dataSource.Fields that matches the property
                var found = dataSource.Fields.FirstOrDefault(field =>
                                    field.TreeKey == _entityProperty.TreeKey)
                    ?? dataSource.Fields.FirstOrDefault(field =>
                        string.Equals(field.Name, _entityProperty.Name, StringComparison.Ordinal));

                if (found != null)
                    return found;
            }
            // fallback: return the existing instance if we couldn't resolve on dataSource
            return _entityProperty;
        }

        // With no field set, the only way to bind is through the member name read from JSON, so
        // this branch depends on MemberForSerialization already being filled.
        if (dataSource != null)
            return ResolveFromPersistedMember(dataSource);

        return null;
    }

    /// <summary>
    /// Resolves the entity property from the serialized member path (used during deserialization).
    /// This method should be called after MemberForSerialization is set from JSON.
    /// </summary>
    /// <param name="dataSource">The data source to resolve from.</param>
    /// <returns>The resolved IEntityField or null.</returns>
    private IEntityField ResolveFromPersistedMember(IDataSource dataSource)
    {
        var key = MemberForSerialization;
        if (string.IsNullOrWhiteSpace(key))
            return null;

        // An exact Name match wins over a CodeName match. Only EntityField instances take part in
        // the CodeName lookup.
        var property = dataSource.Fields.FirstOrDefault(p => p.Name == key);
        if (property != null)
            return property;

        return dataSource.Fields.FirstOrDefault(p =>
            (p is EntityField field) &&
            string.Equals(field.CodeName, key, StringComparison.Ordinal));
    }

    /// <summary>Gets and sets the description.</summary>
    [JsonIgnore]
    public string Description
    {
        get => !string.IsNullOrEmpty(_description) ? _description : EntityProperty?.Description;
        // Setting the bound field's own description stores null, so later changes to the field's
        // description still show through and the value is not written as an override.
        set => _description = EntityProperty?.Description == value ? null : value;
    }

    /// <summary>Gets and sets the value formatting.</summary>
    IValueFormatting ISupportValueFormatting.Formatting
    {
        get => Formatting;
        set => Formatting = (ValueFormatting)value;
    }

    /// <summary>Gets a value formatting.</summary>
    /// <param name="manager">The value formatting.</param>
    /// <returns>The value formatting indicated.</returns>
    public IValueFormatting GetFormat(IValueFormattingManager manager) =>
        Formatting ?? (EntityProperty as ISupportValueFormatting)?.GetFormat(manager);

    /// <summary>Gets the default display name of the screen property.</summary>
    /// <returns>The default display name.</returns>
    public override string GetDefaultDisplayName() => EntityProperty?.DisplayName;

    /// <summary>Called to perform serialization cleanup before serialization or deserialization.</summary>
    /// <param name="context">The serialization context.</param>
    void ICustomJsonSerializable<ScreenBlockPropertyJsonSerializationContext>.BeforeJsonSerialization(ScreenBlockPropertyJsonSerializationContext context)
    {
        // The member name is refreshed just before writing, so a field renamed since binding is
        // saved under its current name.
        if (EntityProperty != null)
            MemberForSerialization = EntityProperty.Name;
    }

    /// <summary>Called to initialize instance data after deserialization.</summary>
    /// <param name="context">The serialization context.</param>
    /// <param name="options">The JSON serialization options.</param>
    void ICustomJsonSerializable<ScreenBlockPropertyJsonSerializationContext>.AfterJsonDeserialization(ScreenBlockPropertyJsonSerializationContext context, System.Text.Json.JsonSerializerOptions options)
    {
        // Resolve EntityProperty from MemberForSerialization if dataSource is available
        if (context.ScreenBlock.DataSource != null)
            EntityProperty = GetEffectiveEntityProperty(context.ScreenBlock.DataSource);
    }

    /// <summary>Called to perform cleanup after serialization and deserialization.</summary>
    void ICustomJsonSerializable<ScreenBlockPropertyJsonSerializationContext>.CleanUp()
    {
        // no self cleanup required
    }

    /// <summary>The key as a string.</summary>
    /// <returns>The key.</returns>
    protected override string GetItemKeyInternal() => MemberForSerialization;

    /// <summary>Sets the key.</summary>
    /// <param name="key">The key.</param>
    protected override void SetItemKeyInternal(string key) => MemberForSerialization = key;

    /// <summary>Creates a copy of the property.</summary>
    /// <returns>The copy.</returns>
    public abstract ScreenBlockProperty Clone();
}

/// <summary>
/// Serialization context for ScreenBlock property serialization and deserialization.
/// </summary>
public readonly struct ScreenBlockPropertyJsonSerializationContext
{
    /// <summary>Gets the screen block.</summary>
    public ScreenBlock ScreenBlock { get; }

    /// <summary>Initializes a new instance of the <see cref="ScreenBlockPropertyJsonSerializationContext"/> struct.</summary>
    /// <param name="screenBlock">The screen block.</param>
    public ScreenBlockPropertyJsonSerializationContext(ScreenBlock screenBlock) => ScreenBlock = screenBlock;
}
