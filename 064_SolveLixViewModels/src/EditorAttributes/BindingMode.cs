/*
 * Editor binding modes; the zero value is TwoWay, not Default.
 */
namespace SolveLix.ViewModels.EditorAttributes
{
    public enum BindingMode
    {
        TwoWay,
        OneWay,
        OneTime,
        OneWayToSource,
        Default
    }
}
