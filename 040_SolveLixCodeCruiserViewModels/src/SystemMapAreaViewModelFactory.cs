/*
 * Creates a new SystemMapAreaViewModel under the given parent tree view model on each call,
 * without resolving any services.
 */
using System;

using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class SystemMapAreaViewModelFactory(IServiceProvider provider) : ISystemMapAreaViewModelFactory
    {
        private readonly IServiceProvider _provider = provider;

        SystemMapAreaViewModel ISystemMapAreaViewModelFactory.Create(BaseTreeViewModel parent)
        {
            return new SystemMapAreaViewModel(parent);
        }
    }
}
