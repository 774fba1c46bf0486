/*
 * Builds a filter group by giving each child descriptor's factory the same field list and
 * collecting the results under the descriptor's operator.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement;

internal sealed class FilterSetFactory : IFilterComponentFactory
{
    private readonly IFilterSetDescriptor _descriptor;

    public FilterSetFactory(IFilterSetDescriptor filterSetDescriptor)
    {
        _descriptor = filterSetDescriptor;
    }

    public FilterComponent Create(IEnumerable<IEntityField> properties)
    {
        // The sequence is materialized once so that every child factory searches the same array
        // instead of re-enumerating the source.
        properties = properties.ToArray();
        var filterSet = new FilterSet { Operator = _descriptor.Operator };
        foreach (var filter in _descriptor.Filters)
        {
            filterSet.Filters.Add(filter.Factory.Create(properties));
        }
        return filterSet;
    }
}
