/*
 * Builds a MySQL schema from data objects and relations by passing both to the generic
 * DatabaseSchema base, which is typed with the MySQL object, relation and settings classes.
 */
namespace SolveLix.Database.MySQL.Objects;

using Contracts.Objects;
using Database.Objects;
using Helper;
using System;
using System.Collections.Generic;

/// <summary>Database schema</summary>
public class MySQLSchema : DatabaseSchema<MySQLDataObject, MySQLDataObjectRelation, MySQLSchemaSettings>
{
    /// <summary> Ctor </summary>
    public MySQLSchema(IEnumerable<MySQLDataObject>         objects,
                       IEnumerable<MySQLDataObjectRelation> relations)
        : base(objects, relations) { }

    /// <inheritdoc />
    public override bool IsSystem(IDatabaseConnectionSettings databaseConnectionSettings) { 
        // Throws NotSupportedException for every call, whatever connection settings are given.
        throw new NotSupportedException();
    }
}
