/*
 * Link-label editor that sets NeedInit to true when it is constructed, returns an empty namespace
 * for any module, and gets its code from the shared logic factory.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;

namespace SolveLix.CodeCruiser.Data.Legacy.Controls.CustomControls
{
    public sealed class LinkLabel : BaseEditor, ICustomData
    {
	    public LinkLabel(IDesignerControl parent) : base(parent)
	    {
			NeedInit = true;
	    }

	    public string GetNamespace(string moduleName) { return string.Empty; }
        public bool NeedInit { get; private set; }
        public ICustomDataCode GetCode(IExportDataTypeManager typesManager) { return Logics.GetLinkLabelLogics(this); }
    }
}
