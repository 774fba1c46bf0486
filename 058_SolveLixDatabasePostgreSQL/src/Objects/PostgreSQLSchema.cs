/*
 * Represents a PostgreSQL schema model made of data objects and the relations between them, built
 * on the shared schema base. Asking whether the schema is a system schema is not supported.
 */
using System;
using System.Collections.Generic;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;

namespace SolveLix.Database.PostgreSQL.Objects;

public class PostgreSQLSchema(
    IEnumerable<PostgreSQLDataObject> objects,
    IEnumerable<PostgreSQLDataObjectRelation> relations
) : DatabaseSchema<PostgreSQLDataObject, PostgreSQLDataObjectRelation, PostgreSQLSchemaSettings>(objects, relations)
{
    public override bool IsSystem(IDatabaseConnectionSettings databaseConnectionSettings)
    {
        // Always throws; system checks are made per data object through the connection settings.
        throw new NotSupportedException();
    }
}
