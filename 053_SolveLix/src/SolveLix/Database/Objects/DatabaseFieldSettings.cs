using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.Database.Objects;

[Serializable]
public abstract class DatabaseFieldSettings : DatabaseObjectSettings, IDatabaseFieldSettings
{
    private bool _nullable;

    protected DatabaseFieldSettings() { }

    protected DatabaseFieldSettings(DatabaseFieldSettings origin) : base(origin)
    {
        // The nullable flag is copied on top of the base name and description. Subclasses copy
        // their own state.
        _nullable = origin._nullable;
    }

    public bool Nullable
    {
        get => _nullable;
        set => _nullable = value;
    }

    /// <summary>
    /// Only meaningful where HasLength is true.
    /// </summary>
    public abstract int? Length { get; set; }

    public abstract bool HasLength { get; }

    public abstract bool Identity { get; }

    public abstract DataTypeHandle[] GetDataTypes();

    public abstract IDbObject GetDbObject(IDatabaseDataObjectSettings databaseDataObjectSettings);

    public abstract string GetCodeDefault();

    public abstract IDatabaseFieldSettings Clone();
}
