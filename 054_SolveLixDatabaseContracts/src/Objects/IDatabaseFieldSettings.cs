/*
 * Field settings describing the allowed data types, nullability, an optional length, identity and
 * a code default. Resolving the field's database identity needs the settings of the data object
 * that owns it.
 */
using System;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.Database.Contracts.Objects
{
    public interface IDatabaseFieldSettings : IDatabaseObjectSettings
    {
        DataTypeHandle[] GetDataTypes();

        bool Nullable { get; }

        bool HasLength { get; }

        int? Length { get; }

        bool Identity { get; }

        IDbObject GetDbObject(IDatabaseDataObjectSettings databaseDataObjectSettings);

        string? GetCodeDefault();

        IDatabaseFieldSettings Clone();
    }
}
