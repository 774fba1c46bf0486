/*
 * Lookup of database type descriptors: all of them, one by index, or those matching a datatype
 * handle.
 */
using System.Collections.Generic;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.Database.Types;

public interface IDatabaseTypesManager
{
    IEnumerable<IDatabaseTypeDescriptor> Descriptors { get; }

    IDatabaseTypeDescriptor GetDescriptor(int databaseTypeIndex);

    IEnumerable<IDatabaseTypeDescriptor> GeDescriptors(DataTypeHandle datatype);
}
