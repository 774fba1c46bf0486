using SolveLix.Database.Contracts.Objects;
using System.Text.Json.Serialization;

namespace SolveLix.Database.Objects;

/// <summary>
/// A column; the owning data object sets Parent when the field is added to it.
/// </summary>
[Serializable]
public abstract class DatabaseField<TParent, TSettings>(TSettings settings = null) : DatabaseObject<TSettings>(settings),
      IDatabaseField, IDataObjectChild
      where TParent : IDatabaseDataObject
      where TSettings : DatabaseFieldSettings, new()
{
    [JsonIgnore]
    public TParent Parent { get; internal set; }

    IDatabaseFieldSettings IDatabaseObject<IDatabaseFieldSettings>.Settings => Settings;

    IDatabaseDataObject IDatabaseDataObjectChild<IDatabaseFieldSettings>.Parent => Parent;

    /// <summary>
    /// Setting a parent of any type other than TParent makes the cast throw.
    /// </summary>
    IDatabaseDataObject IDataObjectChild.ParentDataObject { get => Parent; set => Parent = (TParent)value; }
}
