/*
 * Turns an EnumTypeValue tree model into an EnumTypeValueViewModel; only the model overload of the
 * generic tree factory builds anything.
 */
using System;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class EnumTypeValueViewModelFactory : ITreeViewModelFactory<EnumTypeValueViewModel>
    {
        private readonly IServiceProvider _provider;

        public EnumTypeValueViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }
        
#region Public methods
        
        EnumTypeValueViewModel ITreeViewModelFactory<EnumTypeValueViewModel>.Create()
        {
            // This overload always throws NotSupportedException, because a value view model is
            // built only from an existing model.
            throw new NotSupportedException();
        }
        
        EnumTypeValueViewModel ITreeViewModelFactory<EnumTypeValueViewModel>.Create(ITreeItemModel model)
        {
            // Any model that is not an EnumTypeValue throws InvalidCastException, and the
            // constructor receives nothing else.
            return new EnumTypeValueViewModel((EnumTypeValue)model);
        }
#endregion
    }
