/*
 * MySQL foreign key settings. They add ON UPDATE and ON DELETE actions, stored in JSON under the
 * short names "onUpd" and "onDlt", and Clone returns a copy of this same class.
 */
namespace SolveLix.Database.MySQL.Objects;

using Contracts;
using Database.Objects;
using System;
using System.Text.Json.Serialization;

/// <summary>Foreign key settings</summary>
[Serializable]
public sealed class MySQLDataObjectRelationSettings : DatabaseDataObjectRelationSettings, IConstraintSettings
{
    /// <summary>Ctor</summary>
    public MySQLDataObjectRelationSettings() { }

    /// <summary>
    /// The base constructor copies the shared relation settings; the actions are copied here. A
    /// property added to this class must be copied here too, or clones lose it.
    /// </summary>
    private MySQLDataObjectRelationSettings(MySQLDataObjectRelationSettings origin) : base(origin)
    {
        UpdateAction = origin.UpdateAction;
        DeleteAction = origin.DeleteAction;
    }

    /// <summary>ON UPDATE action</summary>
    [JsonPropertyName("onUpd")]
    public MySQLRelationActionType UpdateAction { get; set; }

    /// <summary>ON DELETE action</summary>
    [JsonPropertyName("onDlt")]
    public MySQLRelationActionType DeleteAction { get; set; }

    /// <summary>A relation without a name is named by the server.</summary>
    [JsonIgnore] public bool IsSystemNamed => string.IsNullOrEmpty(Name);

    /// <inheritdoc />
    [JsonIgnore] public override DatabasePlatform Platform => MySQLPlatformManager.Platform;

    /// <inheritdoc />
    public override DatabaseDataObjectRelationSettings Clone() => new MySQLDataObjectRelationSettings(this);
}
