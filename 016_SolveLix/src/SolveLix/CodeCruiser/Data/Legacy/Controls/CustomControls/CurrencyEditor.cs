/*
 * Currency editor that delegates code generation to the shared logic factory, always requests
 * initialization, and returns the fixed text "< Namespace >" for any module name.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;

namespace SolveLix.CodeCruiser.Data.Legacy.Controls.CustomControls
{
	public sealed class CurrencyEditor : BaseEditor, ICustomData
	{
		public string GetNamespace(string moduleName) { return "< Namespace >"; }
		public bool NeedInit { get { return true; } }
		public ICustomDataCode GetCode(IExportDataTypeManager typesManager) { return Logics.GetCurrencyLogics(this); }

		public CurrencyEditor(IDesignerControl parent) : base(parent)
		{
		}
	}
}
