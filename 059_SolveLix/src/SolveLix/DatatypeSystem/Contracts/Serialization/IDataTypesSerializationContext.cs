/*
 * Serialization context that exposes the type manager used to resolve handle names.
 */
using SolveLix.Common.Serialization;

namespace SolveLix.DatatypeSystem.Contracts.Serialization
{
    public interface IDataTypesSerializationContext : ISerializationContext
    {
        IDataTypeManager TypeManager { get; }
    }
}
