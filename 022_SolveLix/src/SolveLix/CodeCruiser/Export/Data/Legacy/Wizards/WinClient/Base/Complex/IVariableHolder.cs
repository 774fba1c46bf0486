/*
 * Contract for objects that expose a settable variable name and its formatting rule.
 */
namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Base.Complex {
    public interface IVariableHolder {
        string Variable { get; set; }
        string FormatVariable(string variable);
    }
}
