/*
 * A screen block that lists its properties read-only and removes one through Remove.
 */
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks
{
    public interface IScreenBlockWithFields : IScreenBlock
    {
        IReadOnlyCollection<IScreenBlockProperty> Properties { get; }

        void Remove(IScreenBlockProperty property);
    }
}
