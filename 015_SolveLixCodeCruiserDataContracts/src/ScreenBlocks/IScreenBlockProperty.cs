/*
 * A displayed, formattable property of a screen block, bound to a settable entity field.
 */
using SolveLix.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Formatting;

namespace SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks
{
    public interface IScreenBlockProperty : IDisplayedObject, ITreeItemModel, ISupportValueFormatting
    { 
        IEntityField EntityProperty { get; set; }
    }
}
