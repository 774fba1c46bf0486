/*
 * Wraps a FileStorage tree model in its view model, supplying the field expression processor from
 * the service provider.
 */
using System;
using SolveLix.CodeCruiser.Data.FileStorages;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.FileStorages;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class FileStorageViewModelFactory: ITreeViewModelFactory<FileStorageViewModel>
    {
        private readonly IServiceProvider _provider;

        public FileStorageViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }
        
#region Public methods

        FileStorageViewModel ITreeViewModelFactory<FileStorageViewModel>.Create()
        {
            // This overload always throws NotSupportedException; a file storage view model is
            // created only from an existing model.
            throw new NotSupportedException();
        }

        FileStorageViewModel ITreeViewModelFactory<FileStorageViewModel>.Create(ITreeItemModel model)
        {
            // The model is cast before the processor is resolved. A wrong model type throws
            // InvalidCastException, and a missing processor registration throws
            // InvalidOperationException.
            return new FileStorageViewModel((FileStorage)model,
            _provider.GetRequiredService<IFieldExpressionProcessor>());
        }
#endregion       
    }
