/*
 * Describes a field by name, key and data type. Quick-filter support is computed by an extension
 * method.
 */
namespace BusinessFramework.Contracts.GuiSettings.Fields;

public sealed class Field
{
    public string Name { get; set; }
    public int Key { get; set; }
    public FieldDataType DataType { get; set; }

    public bool SupportByQuickFilter => this.IsSupportByQuickFilter();
}
