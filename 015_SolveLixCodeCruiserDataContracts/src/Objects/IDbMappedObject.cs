/*
 * An object identified in the database by a settable Guid.
 */
using System;

namespace SolveLix.CodeCruiser.Data.Contracts.Objects
{
    public interface IDbMappedObject
    {
        Guid Guid { get; set; }
    }
}
