using SolveLix.CodeCruiser.Data.Screens;

namespace SolveLix.CodeCruiser.Export.Data;

public static class ScreenBlockRelationExtensions
{
    /// <summary>
    /// Relations in which the block is the child, i.e. the blocks it depends on.
    /// </summary>
    public static IEnumerable<ScreenBlockRelation> GetDepends(this Screen screen, BlockRegion blockRegion)
    {
        return screen.BlockRelations.Where(r => r.Child == blockRegion);
    }

    /// <summary>
    /// Relations in which the block is the parent, i.e. the blocks that follow it.
    /// </summary>
    public static IEnumerable<ScreenBlockRelation> GetSubjects(this Screen screen, BlockRegion blockRegion)
    {
        return screen.BlockRelations.Where(r => r.Parent == blockRegion);
    }
}
