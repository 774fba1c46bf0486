/*
 * Wraps a plain property of an external source data object in its view model and hands it the
 * field expression processor from the provider. This is the same service the plain data object
 * property factory supplies.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class PlainExternalSourceDataObjectPropertyViewModelFactory : ITreeViewModelFactory<PlainExternalSourceDataObjectPropertyViewModel>
    {
        private readonly IServiceProvider _provider;

        public PlainExternalSourceDataObjectPropertyViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Always throws NotSupportedException; a view model is only made for an existing property
        /// model.
        /// </summary>
        PlainExternalSourceDataObjectPropertyViewModel ITreeViewModelFactory<PlainExternalSourceDataObjectPropertyViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The model must be a PlainExternalSourceDataObjectProperty; any other type throws
        /// InvalidCastException before the processor is resolved.
        /// </summary>
        PlainExternalSourceDataObjectPropertyViewModel ITreeViewModelFactory<PlainExternalSourceDataObjectPropertyViewModel>.Create(ITreeItemModel model)
        {
            return new PlainExternalSourceDataObjectPropertyViewModel((global::SolveLix.CodeCruiser.Data.ExternalSourceDataObjects.PlainExternalSourceDataObjectProperty)model,
                                                                       _provider.GetRequiredService<IFieldExpressionProcessor>());
        }
    }
}
