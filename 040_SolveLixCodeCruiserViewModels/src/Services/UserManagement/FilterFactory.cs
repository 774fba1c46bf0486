/*
 * Builds a single filter condition from a descriptor by finding the entity field the descriptor
 * names and copying its operator and value onto it.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Link;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement;

internal sealed class FilterFactory : IFilterComponentFactory
{
    private readonly IFilterDescriptor _descriptor;

    public FilterFactory(IFilterDescriptor descriptor)
    {
        _descriptor = descriptor;
    }

    public FilterComponent Create(IEnumerable<IEntityField> properties)
    {
        // Matching is by exact name and takes the first hit; when no field matches, an exception
        // names the missing member.
        var property = properties.FirstOrDefault(p => p.Name == _descriptor.Member);
        if (property is null)
        {
            throw new Exception("The '" + _descriptor.Member + "' property not found");
        }
        // The matched field becomes a runtime field link that serves as the filter's member.
        return new Filter
        {
            Member = property.ToLink(LinkType.Field, Links.Runtime),
            Operator = _descriptor.Operator,
            Value = _descriptor.Value
        };
    }
}
