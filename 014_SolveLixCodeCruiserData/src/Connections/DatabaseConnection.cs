using System;
using System.Text.Json.Serialization;
using SolveLix.Data;
using SolveLix.CodeCruiser.Data.Contracts.Connections;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Data.Connections;

/// <summary>
/// Represents a database connection in the CodeCruiser application.
/// This class encapsulates the settings and configuration required to establish
/// a connection with the database and is serializable for persistence or transfer purposes.
/// </summary>
[Serializable]
public sealed class DatabaseConnection : BaseTreeItemModel, IDatabaseConnection
{
    private IDatabaseConnectionSettings? _settings;

    /// <summary>
    /// Initializes a new instance of the <see cref="DatabaseConnection"/> class.
    /// This constructor is used by the serialization framework to create
    /// a new instance of the <see cref="DatabaseConnection"/> class.
    /// </summary>
    [JsonConstructor]
#pragma warning disable CS8618
    internal DatabaseConnection()
    {
    }
#pragma warning restore CS8618

    /// <summary>
    /// Initializes a new instance of the <see cref="DatabaseConnection"/> class.
    /// </summary>
    /// <param name="settings">The settings required to configure and establish the database connection.</param>
    public DatabaseConnection(IDatabaseConnectionSettings settings)
    {
        Settings = settings;
    }

    /// Represents a deep copy constructor for the <see cref="DatabaseConnection"/> class.
    /// Initializes a new instance of the <see cref="DatabaseConnection"/> with the same
    /// database connection settings as the provided <paramref name="origin"/> instance.
    /// A deep copy is performed to ensure that any modifications to the new instance
    /// do not affect the original instance and vice versa.
    /// <param name="origin">The instance of <see cref="DatabaseConnection"/> to copy.</param>
    DatabaseConnection(DatabaseConnection origin) : base(origin)
    {
        // A null origin setting stays null in the copy. Otherwise the settings object is cloned so
        // the two connections do not share it.
        if (origin._settings != null) _settings = origin._settings.Clone();
    }

    /// <summary>
    /// Gets or sets the settings used to establish a connection to the database.
    /// This includes information such as connection parameters, authentication methods,
    /// and other configuration details required for managing database connectivity.
    /// </summary>
    public IDatabaseConnectionSettings Settings
    {
        // Returns null on an instance made by the parameterless constructor until Settings is
        // assigned.
        get => _settings!;
        set => _settings = value;
    }
}
