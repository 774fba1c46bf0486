/*
 * Presents a MySQL table or view import pair, mapping the object's type to an icon key and a
 * resource name, and taking the schema from whichever side of the pair exists.
 */
using System;
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.Database.MySQL.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL.Import
{
    internal sealed class MySQLDataObjectImportPairViewModel : MySQLImportPairViewModel<MySQLDataObject>
    {
        public MySQLDataObjectImportPairViewModel(ImportPairViewModel parent, IImportPair pair) : base(parent, pair)
        {
        }
        /// <summary>
        /// Falls back to Target when Source is null, so a pair that exists on only one side still
        /// reports a schema.
        /// </summary>
        public override string Schema => (Source ?? Target).Settings.Schema;

        protected override string GetImageResName(MySQLDataObject obj)
        {
            // Only Table and View are mapped; any other type throws ArgumentOutOfRangeException,
            // and GetImage below keeps the same rule.
            switch (obj.Settings.Type)
            {
                case MySQLDataObjectType.Table:
                    return "Table";
                case MySQLDataObjectType.View:
                    return "View";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected override string GetImage(MySQLDataObject obj)
        {
            switch (obj.Settings.Type)
            {
                case MySQLDataObjectType.Table:
                    return "table";
                case MySQLDataObjectType.View:
                    return "view";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
