/*
 * Internal marker attribute with no data, allowed once on classes, structs, enums, interfaces,
 * delegates and modules, and not inherited.
 */
namespace Microsoft.CodeAnalysis
{
    using System;

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate | AttributeTargets.Module, Inherited = false, AllowMultiple = false)]
    internal sealed class EmbeddedAttribute :Attribute {}
}
