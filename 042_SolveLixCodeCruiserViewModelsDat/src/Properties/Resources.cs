/*
 * Reads this part's texts from its embedded Resources table through one ResourceManager created on
 * first use. Each property looks up the key equal to its own name on every access, under the
 * current UI culture, and yields null when the table lacks that key. Renaming a property therefore
 * changes the key it reads.
 */
namespace SolveLix.CodeCruiser.ViewModels.Database.MSSQL.Properties {
    /// <summary>
    ///   Texts of the MSSQL editors and import rows, from Resources.resx.
    /// </summary>
    public class Resources {
        /// <summary>
        /// Null until the ResourceManager property first runs.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Instances cannot be created outside the assembly; the import rows and overviews use
        /// typeof(Resources) only to name this class for StringResource.
        /// </summary>
        internal Resources() { }

        /// <summary>
        /// The base name must match the embedded table's full name, and typeof(Resources).Assembly
        /// fixes the assembly that is searched.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new global::System.Resources.ResourceManager("SolveLix.CodeCruiser.ViewModels.Database.MSSQL.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// Column, ColumnComputed and ColumnIdentity are the names MSSQLFieldImportPairViewModel
        /// picks by nameof, one per field type case.
        /// </summary>
        public static string Column => ResourceManager.GetString(nameof(Column));

        public static string ColumnComputed => ResourceManager.GetString(nameof(ColumnComputed));

        public static string ColumnIdentity => ResourceManager.GetString(nameof(ColumnIdentity));

        public static string ColumnName => ResourceManager.GetString(nameof(ColumnName));

        public static string ColumnNameDesc => ResourceManager.GetString(nameof(ColumnNameDesc));

        public static string DeleteAction => ResourceManager.GetString(nameof(DeleteAction));

        public static string DeleteActionDesc => ResourceManager.GetString(nameof(DeleteActionDesc));

        public static string Index => ResourceManager.GetString(nameof(Index));

        public static string IsSystemNamed => ResourceManager.GetString(nameof(IsSystemNamed));

        public static string IsSystemNamedDesc => ResourceManager.GetString(nameof(IsSystemNamedDesc));

        public static string Length => ResourceManager.GetString(nameof(Length));

        public static string LengthDesc => ResourceManager.GetString(nameof(LengthDesc));

        public static string Name => ResourceManager.GetString(nameof(Name));

        public static string NameDesc => ResourceManager.GetString(nameof(NameDesc));

        public static string Nullable => ResourceManager.GetString(nameof(Nullable));

        public static string NullableDesc => ResourceManager.GetString(nameof(NullableDesc));

        public static string PlatformName => ResourceManager.GetString(nameof(PlatformName));

        public static string Precision => ResourceManager.GetString(nameof(Precision));

        public static string PrecisionDesc => ResourceManager.GetString(nameof(PrecisionDesc));

        /// <summary>
        /// PrimaryKey and Index label index rows according to IsObjectKey.
        /// </summary>
        public static string PrimaryKey => ResourceManager.GetString(nameof(PrimaryKey));

        /// <summary>
        /// RefTableName, TableName and SchemaName are the headers of the overviews' extra grid
        /// columns.
        /// </summary>
        public static string RefTableName => ResourceManager.GetString(nameof(RefTableName));

        /// <summary>
        /// Every relation row uses this single name.
        /// </summary>
        public static string Relation => ResourceManager.GetString(nameof(Relation));

        public static string Scale => ResourceManager.GetString(nameof(Scale));

        public static string ScaleDesc => ResourceManager.GetString(nameof(ScaleDesc));

        public static string SchemaName => ResourceManager.GetString(nameof(SchemaName));

        public static string SchemaNameDesc => ResourceManager.GetString(nameof(SchemaNameDesc));

        public static string SqlType => ResourceManager.GetString(nameof(SqlType));

        public static string SqlTypeDesc => ResourceManager.GetString(nameof(SqlTypeDesc));

        /// <summary>
        /// Shown instead of the generated name of system-named indexes and relations.
        /// </summary>
        public static string SystemNamedName => ResourceManager.GetString(nameof(SystemNamedName));

        /// <summary>
        /// Table and View name the data object rows, matching the two handled data object types.
        /// </summary>
        public static string Table => ResourceManager.GetString(nameof(Table));

        public static string TableName => ResourceManager.GetString(nameof(TableName));

        public static string Type => ResourceManager.GetString(nameof(Type));

        public static string TypeDesc => ResourceManager.GetString(nameof(TypeDesc));

        public static string UpdateAction => ResourceManager.GetString(nameof(UpdateAction));

        public static string UpdateActionDesc => ResourceManager.GetString(nameof(UpdateActionDesc));

        public static string View => ResourceManager.GetString(nameof(View));
    }
}
