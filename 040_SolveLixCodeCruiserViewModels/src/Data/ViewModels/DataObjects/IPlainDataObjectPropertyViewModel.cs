/*
 * Joins the entity field and data object property contracts for plain properties. It redeclares
 * Model and Properties with plain-property types and adds calls that refresh the icon and the
 * bottom glyph.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.DataObjects;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects
{
    public interface IPlainDataObjectPropertyViewModel : IEntityFieldViewModel, IDataObjectPropertyViewModel
    {
        IPlainDataObjectProperty Model { get; }
        IPlainDataObjectPropertyProperties Properties { get; }
        void RefreshIcon();

        void RefreshBottomGlyph();
    }
}
