/*
 * File-upload editor that sets NeedInit to true in its constructor; the setter is private so only
 * this class can change it. Its code comes from the shared logic factory.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;

namespace SolveLix.CodeCruiser.Data.Legacy.Controls.CustomControls
{
    public class FileUploader : BaseEditor, ICustomData
    {
        public FileUploader(IDesignerControl parent) : base(parent)
        {
            NeedInit = true;
        }

        public string GetNamespace(string moduleName) { return string.Empty; }

        public bool NeedInit { get; private set; }

        public ICustomDataCode GetCode(IExportDataTypeManager typesManager) { return Logics.GetFileUploaderLogics(this); }
    }
}
