/*
 * Contract for a screen view model that looks up data blocks, their custom areas and commands by
 * name and can be sealed. Also declares enums for command item types and positions.
 */
using System;
using BusinessFramework.Client.Contracts.Actions;
using BusinessFramework.Client.Contracts.Screens.DataBlocks;

namespace BusinessFramework.Client.Contracts.Screens
{
    public interface IScreenViewModel
    {
        IScreenBlockViewModel GetDataBlock(string dataBlockName);
        object GetDataBlockCustomArea(string dataBlockName);

        IScreenCommand GetCommand(string actionName);

        bool IsSealed { get; }
        void Seal();
    }

    public enum ScreenCommandItemType
    {
        Command,
        Group,
    }

    /// <summary>
    /// Each required or optional member includes a base bit. ContextRequired is 8 + 1 = 9 and
    /// ToolbarOptional is 64 + 2 = 66, so a test for Context or Toolbar also matches them.
    /// </summary>
    [Flags]
    public enum ScreenCommandPosition
    {
        None      = 0,
        Context   = 1,
        Toolbar   = 1 << 1,

        ContextRequired = 8 + Context,
        ContextOptional = 16 + Context,

        ToolbarRequired = 32 + Toolbar,
        ToolbarOptional = 64 + Toolbar
    }
}
