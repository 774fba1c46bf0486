using System;

namespace SolveLix.CodeCruiser.Data.ScreenBlocks
{
    /// <summary>
    /// One column of a grid block.
    /// </summary>
    [Serializable]
    public sealed class GridScreenBlockProperty : ScreenBlockProperty
    {
        public GridScreenBlockProperty()
        {
        }

        private GridScreenBlockProperty(GridScreenBlockProperty origin) : base(origin)
        {
        }

        public override ScreenBlockProperty Clone() => new GridScreenBlockProperty(this);
    }
}
