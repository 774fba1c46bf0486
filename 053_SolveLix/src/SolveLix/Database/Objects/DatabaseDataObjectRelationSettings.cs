using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Objects;

[Serializable]
public abstract class DatabaseDataObjectRelationSettings : DatabaseObjectSettings, IDatabaseDataObjectRelationSettings
{
    protected DatabaseDataObjectRelationSettings() { }

    protected DatabaseDataObjectRelationSettings(DatabaseDataObjectRelationSettings origin) : base(origin) { }

    /// <summary>
    /// Each platform returns a copy of its own concrete class. The copy constructor chain carries
    /// over the name and description.
    /// </summary>
    public abstract DatabaseDataObjectRelationSettings Clone();

    /// <summary>
    /// This explicit implementation lets the interface's Clone return the same copy as the typed
    /// Clone.
    /// </summary>
    IDatabaseDataObjectRelationSettings IDatabaseDataObjectRelationSettings.Clone() => Clone();
}
