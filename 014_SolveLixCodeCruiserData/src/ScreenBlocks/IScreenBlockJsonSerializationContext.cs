namespace SolveLix.CodeCruiser.Data.ScreenBlocks
{
    /// <summary>
    /// Context handed to screen blocks while their screen is written or read.
    /// </summary>
    public interface IScreenBlockJsonSerializationContext
    {
    }
}
