/*
 * Creates the presentation tab for a screen by passing the given ScreenViewModel parent to a new
 * PresentationScreenTabViewModel; no services are resolved.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class PresentationScreenTabViewModelFactory : IPresentationScreenTabViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public PresentationScreenTabViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Each call returns a new tab bound to the parent passed in.
        /// </summary>
        PresentationScreenTabViewModel IPresentationScreenTabViewModelFactory.Create(ScreenViewModel parent)
        {
            return new PresentationScreenTabViewModel(parent);
        }
    }
}
