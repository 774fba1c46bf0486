/*
 * Builds the filter view model of a data query from the parent query alone, resolving no services.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class FilterDataQueryViewModelFactory : IFilterDataQueryViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public FilterDataQueryViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        #region Public methods
        
        FilterDataQueryViewModel IFilterDataQueryViewModelFactory.Create(DataQueryViewModel parent)
        {
            // The parent is passed through as given, with no null check here.
            return new FilterDataQueryViewModel(parent);
        }
        #endregion
    }
