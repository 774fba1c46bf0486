/*
 * Screen item kinds as flags, each a separate bit, so sets combine by OR; for example, Tab | Group
 * is 8 | 64 = 72.
 */
using System;

namespace SolveLix.CodeCruiser.Data.Contracts.Screens
{
    [Flags]
    public enum ScreenItemType
    {
        None = 0,

        Screen = 1,

        GridLayout = 2,

        TabLayout = 4,

        Tab = 8,

        BlockRegion = 16,

        Region = 32,

        Group = 64,

        SplitContainer = 1024,

        SplitPanel1 = 128,

        SplitPanel2 = 256
    }
}
