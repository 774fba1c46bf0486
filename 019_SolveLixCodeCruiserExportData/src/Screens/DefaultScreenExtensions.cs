/*
 * Recognises the two "default" screen layouts and pulls out their main grid. The first layout is a
 * lone BlockRegion as the screen's single child. The second is a SplitContainer whose first panel
 * holds one BlockRegion and whose second panel holds one TabLayout. IsDefault tests for either
 * shape, GetDefaultScreenMainGrid fetches the grid and reports whether the split form was found,
 * and IsPropertyExist checks a field against a region's primary entity.
 */
namespace SolveLix.CodeCruiser.Export.Data.Screens
{
    using SolveLix.CodeCruiser.Data.Contracts.Common;
    using SolveLix.CodeCruiser.Data.Screens;
    using SolveLix.DatatypeSystem.Contracts;
    using System;
    using System.Linq;

    public static class DefaultScreenExtensions
    {
        public static BlockRegion GetDefaultScreenMainGrid(this Screen screen)
        {
            return screen.GetDefaultScreenMainGrid(out _);
        }

        /// <summary>
        /// hasDetails becomes true only for the split layout. Any other first child, or an empty
        /// child list, makes the casts or the indexing throw.
        /// </summary>
        public static BlockRegion GetDefaultScreenMainGrid(this Screen screen, out bool hasDetails)
        {
            hasDetails = false;
            if (screen.Content.Children[0] is BlockRegion blockRegion)
                return blockRegion;

            blockRegion = (BlockRegion)((((SplitContainer)screen.Content.Children[0]).Panel1).Content).Children[0];
            hasDetails = true;

            return blockRegion;
        }

        public static bool IsDefault(this Screen screen)
        {
            return screen.Content.Children.Count == 1 && 
                   (screen.Content.Children[0] is BlockRegion || IsSplitContainerDefault(screen.Content.Children[0] as SplitContainer));
        }

        private static bool IsSplitContainerDefault(SplitContainer splitContainer)
        {
            return splitContainer != null &&
                   splitContainer.Panel1.Content.Children.Count == 1 &&
                   splitContainer.Panel1.Content.Children[0] is BlockRegion &&
                   splitContainer.Panel2.Content.Children.Count == 1 &&
                   splitContainer.Panel2.Content.Children[0] is TabLayout;
        }

        /// <summary>
        /// Matches on ordinal, case-sensitive CodeName. Any exception while reading the entity's
        /// fields or names counts as the property existing.
        /// </summary>
        public static bool IsPropertyExist(BlockRegion blockRegion, IEntityField property)
        {
            IEntity entity = blockRegion.ScreenBlock.DataSource.PrimaryEntity;

            try
            {
                return entity.Fields.Any(o => string.CompareOrdinal(o.CodeName, property.CodeName) == 0);
            }
            catch (Exception)
            {
                return true;
            }
        }
    }
}
