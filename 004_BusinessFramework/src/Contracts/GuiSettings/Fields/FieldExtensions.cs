namespace BusinessFramework.Contracts.GuiSettings.Fields;

public static class FieldExtensions
{
    /// <summary>
    /// The quick filter searches the text form of values, so every typed field but an image can
    /// take part.
    /// </summary>
    public static bool IsSupportByQuickFilter(this Field field)
    {
        return field.DataType != FieldDataType.None && field.DataType != FieldDataType.Image;
    }
}
