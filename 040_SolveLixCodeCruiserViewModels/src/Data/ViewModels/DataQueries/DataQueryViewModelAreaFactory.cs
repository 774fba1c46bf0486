/*
 * Builds the fields and filter sub view models of a data query by handing the parent query to two
 * injected factories, one for each kind. DataQueryViewModel calls both together when it first
 * needs either.
 */
using SolveLix.CodeCruiser.Services.Validation;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries
{
    internal sealed class DataQueryViewModelAreaFactory : IDataQueryViewModelAreaFactory
    {
        private readonly IFieldsDataSourceViewModelFactory _fieldsDataSourceViewModelFactory;
        private readonly IFilterDataQueryViewModelFactory _filterDataQueryViewModelFactory;

        public DataQueryViewModelAreaFactory(IFieldsDataSourceViewModelFactory fieldsDataSourceViewModelFactory, IFilterDataQueryViewModelFactory filterDataQueryViewModelFactory)
        {
            _fieldsDataSourceViewModelFactory = fieldsDataSourceViewModelFactory;
            _filterDataQueryViewModelFactory = filterDataQueryViewModelFactory;
        }

        public FieldsDataSourceViewModel CreateFields(DataQueryViewModel parent)
        {
            // The fields view model receives the parent query and builds its list over the
            // parent's children.
            return _fieldsDataSourceViewModelFactory.Create(parent);
        }

        public FilterDataQueryViewModel CreateFilter(DataQueryViewModel parent)
        {
            return _filterDataQueryViewModelFactory.Create(parent);
        }
    }
}
