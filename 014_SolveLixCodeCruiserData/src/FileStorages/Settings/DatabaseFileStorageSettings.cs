/*
 * Settings for database storage: a connection and a table name, with Type fixed to Database.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Connections;
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;

namespace SolveLix.CodeCruiser.Data.FileStorages.Settings;

[Serializable]
public sealed class DatabaseFileStorageSettings : IFileStorageSettings
{
    private IDatabaseConnection _connection;
    private string _tableName;

    #region Instance Constructors

    public DatabaseFileStorageSettings()
    {
    }

    private DatabaseFileStorageSettings(DatabaseFileStorageSettings origin)
    {
        // The clone shares the origin's connection object. Only the table name and the settings
        // object itself are separate.
        _connection = origin._connection;
        _tableName = origin._tableName;
    }

    #endregion

    #region Implementation of interfaces

    public FileStorageType Type => FileStorageType.Database;

    [DatabaseConnectionLinkJsonConverter]
    public IDatabaseConnection Connection
    {
        get => _connection;
        set => _connection = value;
    }

    public string TableName
    {
        get => _tableName;
        set => _tableName = value;
    }

    public IFileStorageSettings Clone()
    {
        // Returns a new object, so changing TableName on the clone leaves the origin as it was.
        return new DatabaseFileStorageSettings(this);
    }

    #endregion
}
