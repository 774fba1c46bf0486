/*
 * Index settings with a key flag and a copy constructor for Clone implementations.
 */
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Objects;

[Serializable]
public abstract class DatabaseDataObjectIndexSettings : DatabaseObjectSettings, IDatabaseDataObjectIndexSettings
{
    private bool _isObjectKey;

    public abstract IDatabaseDataObjectIndexSettings Clone();

    protected DatabaseDataObjectIndexSettings() { }
    /// <summary>
    /// The base copy runs first, then the key flag is copied from origin.
    /// </summary>
    protected DatabaseDataObjectIndexSettings(DatabaseDataObjectIndexSettings origin) : base(origin)
    {
        _isObjectKey = origin._isObjectKey;
    }

    public bool IsObjectKey
    {
        get => _isObjectKey;
        set => _isObjectKey = value;
    }
}
