/*
 * Combo-box editor whose code comes from the shared logic factory with the type manager passed
 * along; it returns a null namespace and always requests initialization.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;

namespace SolveLix.CodeCruiser.Data.Legacy.Controls.CustomControls
{
    public sealed class ComboBox : BaseEditor, ICustomData
    {
	    public ComboBox(IDesignerControl parent) : base(parent)
	    {
	    }

	    public string GetNamespace(string moduleName) { return null; }
        public bool NeedInit { get { return true; } }
        public ICustomDataCode GetCode(IExportDataTypeManager typesManager) { return Logics.GetComboboxLogics(this, typesManager); }
    }
}
