/*
 * Maps a set of screen item flags to the view model types that can represent those items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SolveLix.CodeCruiser.Data.Contracts.Screens;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;

internal static class ScreenItemViewModelExtensions
{
    /// <summary>
    /// Filled once in the static constructor and only read afterwards.
    /// </summary>
    private static readonly Dictionary<ScreenItemType, Type> ViewModelMappingDictionary;

    static ScreenItemViewModelExtensions()
    {
        ViewModelMappingDictionary = new Dictionary<ScreenItemType, Type>
        {
            { ScreenItemType.Screen, typeof(ScreenViewModel) },
            { ScreenItemType.GridLayout, typeof(GridLayoutViewModel) },
            { ScreenItemType.TabLayout, typeof(TabLayoutViewModel) },
            { ScreenItemType.Tab, typeof(TabViewModel) },
            { ScreenItemType.BlockRegion, typeof(BlockRegionViewModel) },
            { ScreenItemType.SplitContainer, typeof(SplitContainerViewModel) },
            { ScreenItemType.SplitPanel1, typeof(SplitPanel1ViewModel) },
            { ScreenItemType.SplitPanel2, typeof(SplitPanel2ViewModel) },
        };
    }

    public static Type[] ConvertToViewModelTypes(this ScreenItemType type)
    {
        // The GridLayout flag is cleared first, so GridLayoutViewModel never appears in the
        // result.
        var itemType = type & ~ScreenItemType.GridLayout;

        // Each entry whose key flag is set in the masked value contributes its type; for Tab plus
        // SplitPanel1 the array holds TabViewModel and SplitPanel1ViewModel.
        return ViewModelMappingDictionary
            .Where(pair => itemType.HasFlag(pair.Key))
            .Select(pair => pair.Value)
            .ToArray();
    }
}
