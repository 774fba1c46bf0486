/*
 * Pairs a screen group with the array of screens the caller exports under it.
 */
namespace SolveLix.CodeCruiser.Export.Data.Screens
{
    using SolveLix.CodeCruiser.Data.Screens;

    public sealed class ScreenGroupExport
    {
        public ScreenGroupExport(ScreenGroup group, Screen[] screens)
        {
            Group = group;
            Screens = screens;
        }

        public ScreenGroup Group { get; private set; }

        public Screen[] Screens { get; private set; }
    }
}
