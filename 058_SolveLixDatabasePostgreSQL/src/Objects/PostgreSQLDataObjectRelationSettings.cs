/*
 * Holds PostgreSQL relation settings: the actions to run on update and on delete, on top of the
 * shared relation settings. Clone copies the base values and both actions. IsSystemNamed and
 * Platform are computed and kept out of JSON.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;

namespace SolveLix.Database.PostgreSQL.Objects;

[Serializable]
public sealed class PostgreSQLDataObjectRelationSettings : DatabaseDataObjectRelationSettings, IConstraintSettings
{
    private PostgreSQLRelationActionType _updateAction;
    private PostgreSQLRelationActionType _deleteAction;

    public PostgreSQLDataObjectRelationSettings()
    {
    }

    private PostgreSQLDataObjectRelationSettings(
        PostgreSQLDataObjectRelationSettings origin) : base(origin)
    {
        // The base constructor copies the shared values; only the two actions are copied here.
        _updateAction = origin._updateAction;
        _deleteAction = origin._deleteAction;
    }

    /// <summary>
    /// Short JSON property names "onUpd" and "onDlt" are used, so the JSON keys differ from the C#
    /// names.
    /// </summary>
    [JsonPropertyName("onUpd")]
    public PostgreSQLRelationActionType UpdateAction
    {
        get => _updateAction;
        set => _updateAction = value;
    }

    [JsonPropertyName("onDlt")]
    public PostgreSQLRelationActionType DeleteAction
    {
        get => _deleteAction;
        set => _deleteAction = value;
    }

    /// <summary>
    /// True when Name is null or empty; it is computed on read and kept out of JSON.
    /// </summary>
    [JsonIgnore] public bool IsSystemNamed => string.IsNullOrEmpty(Name);

    [JsonIgnore] public override DatabasePlatform Platform => PostgreSQLPlatformManager.Platform;

    public override DatabaseDataObjectRelationSettings Clone()
    {
        return new PostgreSQLDataObjectRelationSettings(this);
    }
}
