/*
 * Wraps a PlainDataObjectProperty tree item in a view model and gives it the field expression
 * processor resolved from the provider. Only the overload that takes a model creates anything.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class PlainDataObjectPropertyViewModelFactory : ITreeViewModelFactory<PlainDataObjectPropertyViewModel>
    {
        private readonly IServiceProvider _provider;

        public PlainDataObjectPropertyViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Always throws NotSupportedException instead of creating an empty view model.
        /// </summary>
        PlainDataObjectPropertyViewModel ITreeViewModelFactory<PlainDataObjectPropertyViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The cast runs before the processor is resolved, so a wrong model type fails with
        /// InvalidCastException without touching the provider.
        /// </summary>
        PlainDataObjectPropertyViewModel ITreeViewModelFactory<PlainDataObjectPropertyViewModel>.Create(ITreeItemModel model)
        {
            return new PlainDataObjectPropertyViewModel((global::SolveLix.CodeCruiser.Data.DataObjects.PlainDataObjectProperty)model,
                                                         _provider.GetRequiredService<IFieldExpressionProcessor>());
        }
    }
}
