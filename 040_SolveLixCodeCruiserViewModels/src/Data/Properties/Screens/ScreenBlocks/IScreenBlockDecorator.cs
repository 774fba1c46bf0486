/*
 * Describes a screen block entry by its name, its icon and two flags, and returns an
 * IScreenBlockViewModel when asked.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens.ScreenBlocks
{
    public interface IScreenBlockDecorator
    {
        string Name { get; }
        string IconName { get; }
        bool IsFactory { get; }
        bool Inline { get; }
        IScreenBlockViewModel GetScreenBlock();
    }
}
