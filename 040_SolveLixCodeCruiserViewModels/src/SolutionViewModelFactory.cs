/*
 * Wraps a Solution tree model in a new SolutionViewModel on each call. Only the overload that
 * takes a model works; the parameterless Create throws NotSupportedException.
 */
using System;

using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class SolutionViewModelFactory(IServiceProvider provider) : ITreeViewModelFactory<SolutionViewModel>
    {
        private readonly IServiceProvider _provider = provider;

        SolutionViewModel ITreeViewModelFactory<SolutionViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The model must be a Solution; a model of any other type fails the cast with
        /// InvalidCastException.
        /// </summary>
        SolutionViewModel ITreeViewModelFactory<SolutionViewModel>.Create(ITreeItemModel model)
        {
            return new SolutionViewModel((Solution)model);
        }
    }
}
