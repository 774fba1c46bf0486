/*
 * Stores the Guid for an enum member; a malformed string throws when parsed.
 */
using System;

namespace SolveLix.Versions.Contracts;

internal class ProductComponentTypeIdAttribute : Attribute
{
    public ProductComponentTypeIdAttribute(string id)
    {
        Id = new Guid(id);
    }

    public Guid Id { get; }
}
