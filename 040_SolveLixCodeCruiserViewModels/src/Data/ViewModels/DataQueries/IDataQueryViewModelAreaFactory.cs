/*
 * Scoped factory that builds the fields area and the filter area of a data query, each bound to
 * the DataQueryViewModel passed in as parent.
 */
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface IDataQueryViewModelAreaFactory
    {
        FieldsDataSourceViewModel CreateFields(DataQueryViewModel parent);

        FilterDataQueryViewModel CreateFilter(DataQueryViewModel parent);
    }
}
