using System.Collections.Generic;
using System.Linq;

namespace SolveLix.ViewModels.TreeView.Context
{
    /// <summary>
    /// Joins the entries of every provider that serves the selected item, in registration order,
    /// each provider's group set apart by a separator; no separator at either end or twice in a
    /// row.
    /// </summary>
    internal sealed class TreeContextMenuBuilder : ITreeContextMenuBuilder
    {
        private readonly ITreeContextCommandProvider[] _providers;

        public TreeContextMenuBuilder(IEnumerable<ITreeContextCommandProvider> providers)
        {
            _providers = providers.ToArray();
        }

        public IReadOnlyList<TreeContextCommandItem> Build(TreeContextMenuRequest request)
        {
            var result = new List<TreeContextCommandItem>();
            foreach (var provider in _providers.Where(p => p.CanProvide(request.SelectedItem)))
            {
                if (result.Count > 0 && !result[^1].IsSeparator)
                {
                    result.Add(TreeContextCommandItem.Separator());
                }

                foreach (var item in provider.GetCommands(request) ?? Enumerable.Empty<TreeContextCommandItem>())
                {
                    if (item.IsSeparator && (result.Count == 0 || result[^1].IsSeparator))
                    {
                        continue;
                    }

                    result.Add(item);
                }
            }

            if (result.Count > 0 && result[^1].IsSeparator)
            {
                result.RemoveAt(result.Count - 1);
            }

            return result;
        }
    }
}
