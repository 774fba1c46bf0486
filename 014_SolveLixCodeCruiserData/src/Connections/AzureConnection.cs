using System;
using SolveLix.Data;
using SolveLix.CodeCruiser.Data.Contracts.Connections;

namespace SolveLix.CodeCruiser.Data.Connections;

/// <summary>
/// Represents an Azure connection configuration in the CodeCruiser application,
/// encapsulating essential information required to establish communication with Azure services.
/// </summary>
[Serializable]
public sealed class AzureConnection : BaseTreeItemModel, IAzureConnection
{
    private string? _connectionString;

    /// <summary>
    /// Initializes a new instance of the <see cref="AzureConnection"/> class.
    /// Creates an Azure connection configuration with a placeholder connection string.
    /// This constructor prepares an object for configuring the connection string used
    /// to communicate with Azure services.
    /// </summary>
    public AzureConnection()
    {
        // A non-null placeholder text is set so a new connection shows the user what to fill in.
        ConnectionString = "Enter a valid connection string here";
    }

    /// Represents a deep copy constructor for the <see cref="AzureConnection"/> class.
    /// Initializes a new instance of the <see cref="AzureConnection"/> with the same
    /// connection string as the provided <paramref name="origin"/> instance.
    /// The cloned instance operates independently of the original instance.
    /// <param name="origin">The instance of <see cref="AzureConnection"/> to copy.</param>
    AzureConnection(AzureConnection origin) : base(origin)
    {
        // Strings are immutable, so sharing the reference keeps the copy independent.
        _connectionString = origin._connectionString;
    }

    /// <summary>
    /// The connection string for connecting to Azure services.
    /// </summary>
    public string? ConnectionString
    {
        get => _connectionString;
        set => _connectionString = value;
    }
}
