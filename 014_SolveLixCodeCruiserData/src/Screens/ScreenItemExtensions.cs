using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.ScreenBlocks;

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

        /// <summary>
        /// Block regions that are no child of a block relation.
        /// </summary>
        public static IEnumerable<BlockRegion> GetRoots(this Screen screen)
        {
            return screen.GetBlockRegions().Where(r => !screen.BlockRelations.Any(b => b.Child == r));
        }

        /// <summary>
        /// The distinct entities of the root regions' data sources.
        /// </summary>
        public static IEntity[] GetRootEntities(this Screen screen)
        {
            return screen.GetRoots().Select(r => r.ScreenBlock?.DataSource?.Entity).Where(e => e != null).Distinct().ToArray();
        }

        /// <summary>
        /// The permissions of each root region's block.
        /// </summary>
        public static IReadOnlyCollection<IReadOnlyCollection<Permission>> GetRootBlockPermissions(this Screen screen)
        {
            return screen.GetRoots().Select(r => r.ScreenBlock).OfType<ScreenBlock>().Select(b => (IReadOnlyCollection<Permission>)b.GetPermissions().ToArray()).ToArray();
        }
    }
}
