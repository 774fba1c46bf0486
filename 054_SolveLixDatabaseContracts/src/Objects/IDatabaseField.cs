namespace SolveLix.Database.Contracts.Objects
{
    /// <summary>
    /// A column of a data object.
    /// </summary>
    public interface IDatabaseField : IDatabaseDataObjectChild<IDatabaseFieldSettings>
    {
    }
}
