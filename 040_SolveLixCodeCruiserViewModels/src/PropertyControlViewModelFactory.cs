/*
 * Wraps a tree item model in a wizard property-control view model and resolves four services from
 * the container on every call. Only the overload that takes a model builds anything. The
 * parameterless Create always throws, so a caller must hold an item before asking for its view
 * model.
 */
using System;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class PropertyControlViewModelFactory : ITreeViewModelFactory<Data.ViewModels.Wizards.PropertyControlViewModel>
    {
        private readonly IServiceProvider _provider;

        public PropertyControlViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Always throws NotSupportedException. This factory never builds a property control
        /// without a model.
        /// </summary>
        Data.ViewModels.Wizards.PropertyControlViewModel ITreeViewModelFactory<Data.ViewModels.Wizards.PropertyControlViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        Data.ViewModels.Wizards.PropertyControlViewModel ITreeViewModelFactory<Data.ViewModels.Wizards.PropertyControlViewModel>.Create(SolveLix.Data.Contracts.ITreeItemModel model)
        {
            // The cast throws InvalidCastException for any model that is not a PropertyControl.
            // Arguments are evaluated left to right, so if one service is missing, the services
            // before it have already been resolved when the exception is thrown.
            return new Data.ViewModels.Wizards.PropertyControlViewModel((SolveLix.CodeCruiser.Data.Wizards.PropertyControl)model, _provider.GetRequiredService<SolveLix.CodeCruiser.Data.Legacy.Controls.IControlSetHolder>(), _provider.GetRequiredService<SolveLix.CodeCruiser.Services.Contracts.Settings.ISettingsService>(), _provider.GetRequiredService<SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties.IControlPropertiesService>(), _provider.GetRequiredService<ControlsProperties.IControlPropertiesViewModelService>());
        }
    }
}
