/*
 * Shared image group names, used as prefixes for image names, as ImageValuePairs does with
 * Explorer.GetFullName.
 */
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Contracts
{
    /// <summary>
    /// Each field is created once when the type initializes, so every caller compares against the
    /// same ImageGroupName instance.
    /// </summary>
    public static class ImageGroups
    {   public static readonly ImageGroupName Types = new ImageGroupName("types");

        public static readonly ImageGroupName TypeGlyphs = new ImageGroupName("type-glyphs");

        public static readonly ImageGroupName Explorer = new ImageGroupName("explorer");

        public static readonly ImageGroupName ExplorerGlyphs = new ImageGroupName("explorer-glyphs");

        public static readonly ImageGroupName Validation = new ImageGroupName("validation");

        public static readonly ImageGroupName Misc = new ImageGroupName("misc");

        public static readonly ImageGroupName Commands = new ImageGroupName("command");

        public static readonly ImageGroupName CompareStatuses = new ImageGroupName("compare-status");

        public static readonly ImageGroupName Charts = new ImageGroupName("charts");

      
    }
}
