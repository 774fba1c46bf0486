namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Properties
{
    /// <summary>
    /// Names of the images of the PostgreSQL image group ("db-PostgreSQL") that the import rows show.
    /// </summary>
    internal static class Images
    {
        internal const string table = nameof(table);

        internal const string view = nameof(view);

        internal const string index = nameof(index);

        internal const string primary_key = nameof(primary_key);
    }
}
