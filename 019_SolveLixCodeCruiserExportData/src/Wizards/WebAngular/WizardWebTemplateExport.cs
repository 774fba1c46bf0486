/*
 * Holds a wizard for an HTML template export named after the wizard's code name, and turns page
 * controls into cc-form-field elements.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Export.Data.Wizards;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;

namespace SolveLix.CodeCruiser.Export.Data.Wizards.WebAngular
{
    [HtmlExportImportFormat]
    public sealed class WizardWebTemplateExport : NamedTextTransformExportData
    {
        readonly IWizardExportContext _context;
        #region Fields

        readonly List<string> _editorNames = new List<string>();
        #endregion

        #region Constructors

        public WizardWebTemplateExport(SolveLix.CodeCruiser.Data.Wizards.Wizard wizard,IWizardExportContext context):base(wizard.CodeName)
        {
            Wizard = wizard;
            _context = context;
        }
        #endregion

        #region Properties

        public SolveLix.CodeCruiser.Data.Wizards.Wizard Wizard { get; private set; }
       
       
       
        #endregion

        /// <summary>
        /// The renderer attribute comes from WizardPageEditorExport.ConvertToHtmlTag using the
        /// context's control set and types manager. The required attribute is always 'false', and
        /// readonly follows IsReadOnly. A read-only control bound to member Amount gives
        /// name='Amount' and readonly='true'.
        /// </summary>
        public string GetElementName(PropertyControl control, string pageName)
        {            
            var element = WizardPageEditorExport.ConvertToHtmlTag(control,_context.ControlSet,_context.TypesManager);

            var name = control.Member.Name;

            var required = "false";
            var readOnly = control.IsReadOnly ? "true" : "false";

            return $"<cc-form-field name='{name}' renderer='{element}' required='{required}' readonly='{readOnly}'></cc-form-field>";
        }
    }
}
