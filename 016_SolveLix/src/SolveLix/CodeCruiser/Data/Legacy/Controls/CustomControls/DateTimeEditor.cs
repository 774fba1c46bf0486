/*
 * Date-time editor that delegates code generation to the shared logic factory, always requests
 * initialization, and returns an empty namespace whatever module name is given.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;

namespace SolveLix.CodeCruiser.Data.Legacy.Controls.CustomControls
{
	public sealed class DateTimeEditor : BaseEditor, ICustomData
	{
		public string GetNamespace(string moduleName) { return string.Empty; }
		public bool NeedInit { get { return true; } }
		public ICustomDataCode GetCode(IExportDataTypeManager typesManager) { return Logics.GetDateTimeEditorLogics(this); }

		public DateTimeEditor(IDesignerControl parent) : base(parent)
		{
		}
	}
}
