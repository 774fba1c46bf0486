/*
 * Exposes the IControlSet that a component works with.
 */
namespace SolveLix.CodeCruiser.Data.Legacy.Controls
{
    public interface IControlSetHolder
    {
        IControlSet ControlSet { get; }
    }
}
