using System.Collections.Generic;

namespace SolveLix.ViewModels.TreeView
{
    /// <summary>
    /// Tree paths of view models: '/'-separated segments, each "key|name", or just the name when
    /// the item has no key. Items with IsTreePathSkipped are left out.
    /// </summary>
    public static class TreeViewModelPathExtensions
    {
        /// <summary>
        /// The path from the root (not included) down to the item, or, when relative, only the
        /// folders from the nearest item that is not a folder down to the item. Null when empty.
        /// </summary>
        public static string GetTreePath(this ITreeItemViewModel item, bool relative = false)
        {
            var parts = new List<string>();
            for (var current = item; current?.Parent != null; current = current.Parent)
            {
                if (relative && !current.IsFolder)
                {
                    break;
                }

                if (!current.IsTreePathSkipped)
                {
                    var name = current.Properties?.Name;
                    parts.Add(current.ItemKey == null ? name : current.ItemKey + "|" + name);
                }
            }

            if (parts.Count == 0)
            {
                return null;
            }

            parts.Reverse();
            return string.Join("/", parts);
        }

        /// <summary>
        /// Whether the item is the one a path segment names: by key when the segment has one,
        /// otherwise by name.
        /// </summary>
        public static bool IsPathPart(this ITreeItemViewModel item, KeyValuePair<string, string> part)
        {
            return part.Key != null ? item.ItemKey == part.Key : item.Properties?.Name == part.Value;
        }
    }
}
