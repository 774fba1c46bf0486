/*
 * Describes a data type registered ahead of loading, with a fixed Guid and name, whose
 * serialization name is the stored prefix followed by the name.
 */
using System;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject;

internal sealed class PreregisteredDataType : DataType
{
    private readonly string _serializationPrefix;

    public PreregisteredDataType(Guid guid, string name, string serializationPrefix)
        : base(guid)
    {
        Name = name;
        _serializationPrefix = serializationPrefix;
    }

    public override string Name { get; }

    public override string GetSerializationName(IDataTypeManager typeManager)
    {
        // The type manager argument is not consulted.
        return _serializationPrefix + Name;
    }
}
