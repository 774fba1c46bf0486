/*
 * Source update triggers for editor attributes; Default is the zero value.
 */
namespace SolveLix.ViewModels.EditorAttributes
{
    public enum UpdateSourceTrigger
    {
        Default,
        PropertyChanged,
        LostFocus,
        Explicit
    }
}
