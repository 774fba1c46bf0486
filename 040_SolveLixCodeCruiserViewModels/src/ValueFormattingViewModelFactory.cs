/*
 * Wraps a ValueFormatting tree model in a new ValueFormattingViewModel. Only the overload that
 * takes a model is supported; the parameterless Create throws NotSupportedException.
 */
using System;

using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Formatting;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ValueFormattingViewModelFactory(IServiceProvider provider) : ITreeViewModelFactory<ValueFormattingViewModel>
    {
        private readonly IServiceProvider _provider = provider;

        ValueFormattingViewModel ITreeViewModelFactory<ValueFormattingViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        ValueFormattingViewModel ITreeViewModelFactory<ValueFormattingViewModel>.Create(ITreeItemModel model)
        {
            // A model of any type other than ValueFormatting throws InvalidCastException; no
            // services are needed.
            return new ValueFormattingViewModel((ValueFormatting)model);
        }
    }
}
