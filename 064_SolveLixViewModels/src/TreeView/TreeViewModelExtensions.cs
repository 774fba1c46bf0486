/*
 * Extension helpers that walk tree item view models: depth-first flattening of children, lookup of
 * a child by its model, climbing to the owning document, and building dotted full names. The
 * full-name helpers collect the item and selected ancestors from the item upward. They then
 * reverse that sequence so names read from the root down.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.ViewModels.TreeView.Folders;
using SolveLix.Services.Contracts.Commands;

namespace SolveLix.ViewModels.TreeView
{
    public static class TreeViewModelExtensions
    {
        /// <summary>
        /// Pre-order: each child is yielded before its descendants, with one nested iterator per
        /// level.
        /// </summary>
        public static IEnumerable<ITreeItemViewModel> Recursive(this IReadOnlyCollection<ITreeItemViewModel> children)
        {
            foreach (var child in children)
            {
                yield return child;
                foreach (var value in Recursive(child.Children))
                    yield return value;
            }
        }

        public static T GetChild<T>(this ITreeItemViewModel viewModel, object model, bool recursive = true)
            where T : class, ITreeItemViewModel
        {
            if (viewModel == null)
                return default(T);
            // A null viewModel gives null. Otherwise the result is the first child whose
            // Properties.Model == model, or null if none matches.
            return viewModel.FindChildren<T>(vm => vm.Properties.Model == model, recursive, false).FirstOrDefault();
        }

        public static ITreeItemViewModel GetDocument(this ITreeItemViewModel viewModel, bool excludeFolder = true)
        {
            if (viewModel == null)
                return default(ITreeItemViewModel);
            // With excludeFolder false, DocumentViewModel is returned as is, even when it is a
            // folder.
            ITreeItemViewModel result = viewModel.DocumentViewModel;

            // Walks up past folders to reach the owning document. A folder with no Parent would
            // give null here.
            while (excludeFolder && result is FolderViewModel)
            {
                result = result.Parent;
                result = result?.DocumentViewModel;
            }


            return result;
        }

        public static string GetFullName(this ITreeItemViewModel viewModel, bool excludeFolder = true)
        {
            // Example: document A with IncludeToFullName, holding folder F, holding item X. With
            // excludeFolder true the walk yields X then A, giving "A.X"; with excludeFolder false
            // it gives "A.F.X".
            return string.Join(".",
                viewModel.GetFullNameViewModels(excludeFolder).Select(p => p.Properties.Name));
        }

        public static IEnumerable<ITreeItemViewModel> GetFullNameViewModels(this ITreeItemViewModel viewModel,
            bool excludeFolder = true)
        {
            return viewModel.GetFullNameViewModelsReverse(excludeFolder).Reverse();
        }

        public static IEnumerable<TreeItemViewModelNamePart> GetFullNameParts(this ITreeItemViewModel viewModel,
            ICustomCommand gotoCommand, bool excludeFolder = true)
        {
            // The counter marks the first element of the upward walk, the item itself, as Last;
            // after Reverse that part is at the end.
            var first = 0;
            return viewModel.GetFullNameViewModelsReverse(excludeFolder).Select(vm =>
                new TreeItemViewModelNamePart(vm, gotoCommand, first++ == 0)).Reverse();
        }

        private static IEnumerable<ITreeItemViewModel> GetFullNameViewModelsReverse(this ITreeItemViewModel viewModel,
            bool excludeFolder = true)
        {
            if (viewModel == null)
                yield break;
            // The starting item is yielded whatever its kind; only ancestors are filtered.
            yield return viewModel;
            viewModel = viewModel.Parent;
            while (viewModel != null)
            {
                // An ancestor is kept if it is a folder and folders are not excluded, or if it
                // sets IncludeToFullName.
                if ((viewModel.IsFolder && !excludeFolder) || viewModel.IncludeToFullName)
                    yield return viewModel;

                viewModel = viewModel.Parent;
            }
        }
    }

    public class TreeItemViewModelNamePart
    {
        public TreeItemViewModelNamePart(ITreeItemViewModel viewModel, ICustomCommand gotoCommand, bool last)
        {
            ViewModel = viewModel;
            GotoCommand = gotoCommand;
            Last = last;
        }

        public ITreeItemViewModel ViewModel { get; private set; }

        public ICustomCommand GotoCommand { get; private set; }

        public bool NotLast => !Last;
        public bool Last { get; private set; }
    }
}
