/*
 * Schema made of MSSQL data objects and relations, which are handed straight to the generic base;
 * IsSystem throws NotSupportedException for any connection settings.
 */
using System.Collections.Generic;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;

namespace SolveLix.Database.MSSQL.Objects
{
    public class MSSQLSchema : DatabaseSchema<MSSQLDataObject, MSSQLDataObjectRelation, MSSQLSchemaSettings>
    {
        public MSSQLSchema(IEnumerable<MSSQLDataObject> objects, IEnumerable<MSSQLDataObjectRelation> relations)
            : base(objects, relations)
        {
        }

       
        public override bool IsSystem(IDatabaseConnectionSettings databaseConnectionSettings)
        {
            throw new System.NotSupportedException();
        }
    }
}
