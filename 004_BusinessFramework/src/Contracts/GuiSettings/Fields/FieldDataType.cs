/*
 * Data types a GUI field can hold; None is the zero default.
 */
namespace BusinessFramework.Contracts.GuiSettings.Fields;

public enum FieldDataType
{
    None,
    Bool,
    String,
    Integer,
    Float,
    Decimal,
    DateTime,
    DateTimeOffset,
    Guid,
    Image
}
