namespace SolveLix.Database.Contracts.Objects
{
    /// <summary>
    /// A column of a data object.
    /// </summary>
    public interface IDatabaseField : IDatabaseDataObjectChild<IDatabaseFieldSettings>
    {
        /// <summary>
        /// The column name, as given by its settings.
        /// </summary>
        string Name { get; }
    }
}
