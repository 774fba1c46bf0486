/*
 * Generates the wizard's HTML markup with one cc-form-page per step page, named by the camel-cased
 * page name. Each page holds a section and a grid with one element line per control, followed by
 * an empty actions element. Pages that are not StepWizardPage are skipped by OfType.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Wizards.WebAngular;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Wizards
{
    public class WizardWebTemplateTemplate : BaseTransformation<WizardWebTemplateExport> 
    {
        public override string TransformText()
        {
            foreach (var page in ScriptObject.Wizard.GetAllPages().OfType<StepWizardPage>())
            {
                this.Write("<cc-form-page name=\'");
                this.Write(this.ToStringHelper.ToStringWithCulture(page.Name.ToCamelCase()));
                this.Write("\' class=\'ui-form-page\'>\r\n    <cc-form-section class=\'ui-section\'>\r\n        <cc-form-" +
                        "grid class=\'ui-grid\'>\r\n");
                // PushIndent makes each WriteLine below start with twelve spaces, which nests the
                // control elements under cc-form-grid. PopIndent must run before the closing tags
                // are written, or they would be indented too.
                this.PushIndent("            ");
                foreach (var control in page.Controls) 
                {
                     // GetElementName receives the control together with the camel-cased page name
                     // and returns the element text written for it.
                     WriteLine(ScriptObject.GetElementName(control, page.Name.ToCamelCase()));
                };
                this.PopIndent();
                this.Write("        </cc-form-grid>\r\n    </cc-form-section>\r\n    <cc-form-actions class=\'ui-" +
                        "actions\'></cc-form-actions>\r\n</cc-form-page>\r\n");
            };
            return this.GenerationEnvironment.ToString();
        }
    }
}
