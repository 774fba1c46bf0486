/*
 * Oracle schema that builds itself from a set of data objects and relations through the generic
 * base class; asking whether it is a system schema throws NotSupportedException for any connection
 * settings.
 */
using System.Collections.Generic;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;
using System;

namespace SolveLix.Database.Oracle.Objects
{
    public class OracleSchema : DatabaseSchema<OracleDataObject, OracleDataObjectRelation, OracleSchemaSettings>
    {
        #region ctor

        public OracleSchema(IEnumerable<OracleDataObject> objects, IEnumerable<OracleDataObjectRelation> relations)
            : base(objects, relations)
        {
        }

        #endregion

        #region Methods

        public override bool IsSystem(IDatabaseConnectionSettings databaseConnectionSettings)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
