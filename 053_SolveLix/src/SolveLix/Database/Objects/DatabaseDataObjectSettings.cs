using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Objects;

[Serializable]
public abstract class DatabaseDataObjectSettings : DatabaseObjectSettings, IDatabaseDataObjectSettings
{
    protected DatabaseDataObjectSettings() { }

    protected DatabaseDataObjectSettings(DatabaseDataObjectSettings origin) : base(origin) { }

    /// <summary>
    /// Platforms decide whether relations may be created for this object. MSSQL allows them only
    /// for tables.
    /// </summary>
    public abstract bool AllowRelations { get; }

    /// <summary>
    /// The result holds the name that identifies this object on the server.
    /// </summary>
    public abstract IDbObject GetDbObject();

    public abstract IDatabaseDataObjectSettings Clone();

    public abstract IDatabaseFieldSettings CreateField();

    public abstract IDatabaseDataObjectIndexSettings CreateIndex();

    public abstract IDatabaseDataObjectRelationSettings CreateRelation();
}
