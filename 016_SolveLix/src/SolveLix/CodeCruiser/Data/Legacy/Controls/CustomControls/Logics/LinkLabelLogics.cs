/*
 * Generates a link label's wizard page property, the presenter call that initializes it with
 * FileLinkService before the wizard is shown, and designer lines setting its filter and text. The
 * emitted code has the same shape as the file uploader's, with CcLinkLabel as the property type.
 */
namespace SolveLix.CodeCruiser.Data.Legacy.Controls.CustomControls.Logics
{
    using System.Text;
    using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
    using SolveLix.CodeCruiser.Data.Contracts.Wizards;

    internal sealed class LinkLabelLogics : CustomDataCodeConcrete<LinkLabel>
    {
        public LinkLabelLogics(LinkLabel control)
            : base(control)
        {
        }

        public override string GetWizardPageCode()
        {
            var result = new StringBuilder();
            // The property is named by the binding member's CodeName and returns the control field
            // named by the parent's Variable.
            result.AppendLine($"       public CcLinkLabel {this.Control.Parent.BindingMember.Member.CodeName} {{ get {{ return {this.Control.Parent.Variable};}}}}");
            return result.ToString();
        }

        public override string GetWizardPresenterOnBeforeWizardShownCode(IWizardPage page)
        {
            var result = new StringBuilder();
            result.AppendLine($"           Wizard.{page.Name}.{this.Control.Parent.BindingMember.Member.CodeName}.Initialize(FileLinkService);");
            return result.ToString();
        }

        public override string GetDesignerInitializationStrings()
        {
            var properties = GetProperties();

            var result = new StringBuilder();

            var blockName = this.Control.Parent.Variable;

            result.AppendLine($"            this.{blockName}.Filter = @\"{properties.Filter}\";");
            // The configured Title becomes the label's Text, and both values sit in verbatim
            // literals.
            result.AppendLine($"            this.{blockName}.Text = @\"{properties.Title}\";");

            return result.ToString();
        }

        private LinkLabelProperties GetProperties()
        {
            return (this.Control.Parent.ControlProperties as LinkLabelProperties)
                ?? new LinkLabelProperties();
        }
    }
}
