/*
 * Presents a MySQL index import pair, where the object's IsObjectKey flag switches both the icon
 * key and the resource name between primary key and plain index.
 */
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.CodeCruiser.ViewModels.Database.MySQL.Properties;
using SolveLix.Database.MySQL.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL.Import
{
    internal sealed class MySQLDataObjectIndexImportPairViewModel : MySQLImportPairViewModel<MySQLDataObjectIndex>
    {
        public MySQLDataObjectIndexImportPairViewModel(ImportPairViewModel parent, IImportPair pair) : base(parent, pair)
        {
        }

        protected override string GetImage(MySQLDataObjectIndex obj) => obj.IsObjectKey ? "primary_key" : "index";

        protected override string GetImageResName(MySQLDataObjectIndex obj) => obj.IsObjectKey
            ? nameof(Resources.PrimaryKey)
            : nameof(Resources.Index);


        /// <summary>
        /// A system-named index shows the localized SystemNamedName text instead of its actual
        /// name; Target is used when Source is null.
        /// </summary>
        public override string SourceName => (Source ?? Target).Settings.IsSystemNamed
            ? Resources.SystemNamedName
            : (Source ?? Target).Settings.Name;
    }
}
