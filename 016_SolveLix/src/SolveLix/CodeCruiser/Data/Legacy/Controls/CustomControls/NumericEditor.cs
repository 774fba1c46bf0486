/*
 * Numeric editor whose NeedInit has a private setter that this class never assigns, so it stays
 * false. Its code comes from the shared logic factory with the type manager passed along.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;

namespace SolveLix.CodeCruiser.Data.Legacy.Controls.CustomControls
{
    public class NumericEditor : BaseEditor, ICustomData
    {
        public NumericEditor(IDesignerControl parent) : base(parent)
        {
        }

        public string GetNamespace(string moduleName)
        {
            return string.Empty;
        }

        public bool NeedInit { get; private set; }

        public ICustomDataCode GetCode(IExportDataTypeManager typesManager) { return Logics.GetNumericEditorLogics(this, typesManager); }
    }
}
