/*
 * Supplies the glyph image name for a data type descriptor: only a descriptor whose handle is a
 * non-empty collection gets the collection glyph, and anything else, including null or
 * non-descriptor values, yields a null name.
 */
using System.Windows.Data;
using System.Windows.Media;
using static SolveLix.CodeCruiser.ViewModels.Contracts.ImageGroups;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Windows.Contracts.Images;

namespace SolveLix.CodeCruiser.Windows.v2.Converters;

[ValueConversion(typeof(DataTypeDescriptor), typeof(ImageSource))]
public sealed class GlyphsDataTypeDescriptorToBitmapImageConverter : ImageNameToBitmapImageConverter
{
    protected override string GetImageName(object value)
    {
        if (value is not DataTypeDescriptor descriptor || descriptor.Handle.IsEmpty)
            return null;

        if (!descriptor.Handle.IsCollection)
            return null;

        return TypeGlyphs.GetFullName("collection");
    }
}
