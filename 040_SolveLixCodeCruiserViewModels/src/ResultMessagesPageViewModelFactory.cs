/*
 * Creates the import wizard's result-messages page with its parameterless constructor. Each Create
 * call returns a new page, and the stored provider is not consulted.
 */
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ResultMessagesPageViewModelFactory : IResultMessagesPageViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public ResultMessagesPageViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        Wizards.Import.Pages.ResultMessagesPageViewModel IResultMessagesPageViewModelFactory.Create()
        {
            return new Wizards.Import.Pages.ResultMessagesPageViewModel();
        }
    }
}
