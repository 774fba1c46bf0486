/*
 * An index that reports whether it serves as the object key.
 */
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Common
{
    public interface IEntityIndex 
    {
        bool IsObjectKey { get; }
    }
}
