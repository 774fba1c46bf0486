/*
 * Screen block kinds; None is zero, so it is the default.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks
{
    public enum ScreenBlockType
    {
        None = 0,

        Grid,
        
        Details,
        
        Chart,
        
        Dashboard
    }
}
