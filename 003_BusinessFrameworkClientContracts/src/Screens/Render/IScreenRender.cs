/*
 * Contract for a scoped renderer that builds an IScreenControl from screen settings.
 */
using System;
using BusinessFramework.Client.Contracts.Screens.Render.Controls;
using BusinessFramework.Contracts.GuiSettings.Screens;
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Screens.Render
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface IScreenRender
    {
        /// <summary>
        /// The func takes the screen's view model and returns one. It is optional and defaults to
        /// null.
        /// </summary>
        IScreenControl RenderScreen(Screen settings, Func<IScreenViewModel, IScreenViewModel> viewModelPreviewFunc = null);
    }
}
