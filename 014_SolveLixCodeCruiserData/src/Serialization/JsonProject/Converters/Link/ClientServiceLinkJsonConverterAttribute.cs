/*
 * Closes the generic TreeModelItemLinkJsonConverterAttribute over
 * ClientActionImplementationService, giving a concrete attribute with a parameterless constructor
 * that can be written on members as a plain attribute; all conversion behaviour comes from the
 * generic base.
 */
using System.Diagnostics.CodeAnalysis;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters.Link;

[SuppressMessage( category: "Style", checkId: "IDE0290:Use primary constructor" )]
public sealed class ClientServiceLinkJsonConverterAttribute :
    TreeModelItemLinkJsonConverterAttribute<
        ClientActionImplementationService
    >
{
    public ClientServiceLinkJsonConverterAttribute() {}
}
