/*
 * Closes the generic TreeModelItemLinkJsonConverterAttribute over EnumType, yielding a concrete
 * attribute with a parameterless constructor; all conversion behaviour comes from the generic
 * base.
 */
using System.Diagnostics.CodeAnalysis;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;
using SolveLix.CodeCruiser.Data.Types;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters.Link;

[SuppressMessage( category: "Style", checkId: "IDE0290:Use primary constructor" )]
public sealed class EnumTypeLinkJsonConverterAttribute :
    TreeModelItemLinkJsonConverterAttribute<
        EnumType
    >
{
    public EnumTypeLinkJsonConverterAttribute() {}
}
