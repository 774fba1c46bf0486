/*
 * Maps the screen item type enum to a localized label, and converts layout item types to and from
 * short JSON type strings. GetLocalization covers every enum value and falls back to an "unknown"
 * resource. GetJsonType and GetScreenItemType are inverses over the five layout kinds: grid, tabs,
 * tab, block and split. None, Screen and the two split panels have no JSON string, so converting
 * them throws.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Properties;
using SolveLix.Common.Resources;

namespace SolveLix.CodeCruiser.Data.Contracts.Screens
{
    using Resources = SolveLix.CodeCruiser.Data.Contracts.Properties.Resources;

    public static class ScreenItemTypeExtensions
    {
        /// <summary>
        /// Each arm builds a StringResource from the resource key and localizes it on every call. A
        /// value outside the listed members, such as an integer cast to the enum, gets the
        /// ScreenItemTypeUnknown text instead of throwing.
        /// </summary>
        public static string GetLocalization(this ScreenItemType screenItemType) => screenItemType switch
        {
            ScreenItemType.None => new StringResource(typeof(Resources), nameof(Resources.ScreenItemTypeNone)).GetLocalization(),
            ScreenItemType.Screen => new StringResource(typeof(Resources), nameof(Resources.ScreenItemTypeScreen)).GetLocalization(),
            ScreenItemType.GridLayout => new StringResource(typeof(Resources), nameof(Resources.ScreenItemTypeGridLayout)).GetLocalization(),
            ScreenItemType.TabLayout => new StringResource(typeof(Resources), nameof(Resources.ScreenItemTypeTabLayout)).GetLocalization(),
            ScreenItemType.Tab => new StringResource(typeof(Resources), nameof(Resources.ScreenItemTypeTab)).GetLocalization(),
            ScreenItemType.BlockRegion => new StringResource(typeof(Resources), nameof(Resources.ScreenItemTypeBlockRegion)).GetLocalization(),
            ScreenItemType.SplitContainer => new StringResource(typeof(Resources), nameof(Resources.ScreenItemTypeSplitContainer)).GetLocalization(),
            ScreenItemType.SplitPanel1 => new StringResource(typeof(Resources), nameof(Resources.ScreenItemTypeSplitPanel1)).GetLocalization(),
            ScreenItemType.SplitPanel2 => new StringResource(typeof(Resources), nameof(Resources.ScreenItemTypeSplitPanel2)).GetLocalization(),
            _ => new StringResource(typeof(Resources), nameof(Resources.ScreenItemTypeUnknown)).GetLocalization(),
        };



        /// <summary>
        /// TabLayout gives "tabs" while Tab gives "tab", so the plural matters when round-tripping.
        /// None, Screen, SplitPanel1 and SplitPanel2 are listed only to throw
        /// ArgumentOutOfRangeException, the same result as an undefined value.
        /// </summary>
        public static string GetJsonType(this ScreenItemType type) => type switch
        {
            ScreenItemType.GridLayout => "grid",
            ScreenItemType.TabLayout => "tabs",
            ScreenItemType.Tab => "tab",
            ScreenItemType.BlockRegion => "block",
            ScreenItemType.SplitContainer => "split",
            ScreenItemType.None
            or ScreenItemType.Screen
            or ScreenItemType.SplitPanel1
            or ScreenItemType.SplitPanel2 => throw new ArgumentOutOfRangeException(nameof(type), type, null),


            _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
        };


        /// <summary>
        /// Matching is exact and case-sensitive, so "Grid", an empty string or null falls to the
        /// discard arm and throws with the input attached. For the five layout kinds,
        /// GetScreenItemType(x.GetJsonType()) returns x.
        /// </summary>
        public static ScreenItemType GetScreenItemType(string jsonType) => jsonType switch
        {
            "grid" => ScreenItemType.GridLayout,
            "tabs" => ScreenItemType.TabLayout,
            "tab" => ScreenItemType.Tab,
            "block" => ScreenItemType.BlockRegion,
            "split" => ScreenItemType.SplitContainer,
            _ => throw new ArgumentOutOfRangeException(nameof(jsonType), jsonType, null)
        };
    }
}
