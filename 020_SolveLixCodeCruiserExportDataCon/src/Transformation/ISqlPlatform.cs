namespace SolveLix.CodeCruiser.Export.Data.Contracts.Transformation
{
    /// <summary>
    /// Database engine the SQL scripts are written for.
    /// </summary>
    public interface ISqlPlatform : IPlatform<SQLPlatformTypes>
    {
    }
}
