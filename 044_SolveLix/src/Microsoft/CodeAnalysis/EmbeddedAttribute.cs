using System;

namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// The EmbeddedAttribute, used to mark embedded classes inside of target assemblies to indicate such types should be hidden in the editor
    /// experience (e.g. intellisense).
    /// </summary>
    internal sealed class EmbeddedAttribute : Attribute
    {
    }
}
