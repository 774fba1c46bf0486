using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Screens;

namespace SolveLix.CodeCruiser.Data.Screens
{
    public static class ScreenItemExtensions
    {
        /// <summary>
        /// The items and all their descendants, depth first.
        /// </summary>
        public static IEnumerable<IScreenItem> Recursive(this IEnumerable<IScreenItem> items)
        {
            foreach (var item in items)
            {
                yield return item;
                foreach (var child in item.Children.Recursive())
                    yield return child;
            }
        }

        /// <summary>
        /// An empty layout reduces to null and a plain layout with one child to that child; any
        /// other layout stays as it is.
        /// </summary>
        public static IScreenItem ReduceGridLayout(this GridLayout layout)
        {
            if (layout.Children.Count == 0)
                return null;

            if (layout.Children.Count == 1 && layout.Columns.Count == 0 && layout.Rows.Count == 0)
                return layout.Children[0];

            return layout;
        }

        public static IEnumerable<BlockRegion> GetBlockRegions(this Screen screen)
        {
            return screen.Children.Recursive().OfType<BlockRegion>();
        }
    }
}
