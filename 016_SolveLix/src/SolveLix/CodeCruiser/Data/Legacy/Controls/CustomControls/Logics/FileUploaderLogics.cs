/*
 * Produces the generated code for a file uploader in three places: a wizard page property exposing
 * the control, a presenter call that initializes it before the wizard is shown, and designer lines
 * copying its configured directory, filter, size limit and title.
 */
namespace SolveLix.CodeCruiser.Data.Legacy.Controls.CustomControls.Logics
{
    using System.Text;
    using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
    using SolveLix.CodeCruiser.Data.Contracts.Wizards;

    internal sealed class FileUploaderLogics : CustomDataCodeConcrete<FileUploader>
    {
        public FileUploaderLogics(FileUploader control)
            : base(control)
        {
        }

        public override string GetWizardPageCode()
        {
            var result = new StringBuilder();
            // Doubled braces become literal braces. For example, CodeName Attachment and Variable
            // upload1 give public CcFileUploader Attachment { get { return upload1;}}.
            result.AppendLine($"       public CcFileUploader {this.Control.Parent.BindingMember.Member.CodeName} {{ get {{ return {this.Control.Parent.Variable};}}}}");
            return result.ToString();
        }

        public override string GetWizardPresenterOnBeforeWizardShownCode(IWizardPage page)
        {
            var result = new StringBuilder();
            // Calls Initialize(FileLinkService) on the page property emitted by GetWizardPageCode.
            // Both methods take the name from the same binding member CodeName.
            result.AppendLine($"           Wizard.{page.Name}.{this.Control.Parent.BindingMember.Member.CodeName}.Initialize(FileLinkService);");
            return result.ToString();
        }

        public override string GetDesignerInitializationStrings()
        {
            var properties = GetProperties();

            var result = new StringBuilder();

            var blockName = this.Control.Parent.Variable;

            // String settings go into verbatim @"" literals, so backslashes in paths are kept as
            // typed. MaxFileSizeInMb is emitted as a bare number.
            result.AppendLine($"            this.{blockName}.InitialDirectory = @\"{properties.InitialDirectory}\";");
            result.AppendLine($"            this.{blockName}.Filter = @\"{properties.Filter}\";");
            result.AppendLine($"            this.{blockName}.MaxFileSizeInMb = {properties.MaxFileSizeInMb};");
            result.AppendLine($"            this.{blockName}.Title = @\"{properties.Title}\";");

            return result.ToString();
        }

        private FileUploaderProperties GetProperties()
        {
            return (this.Control.Parent.ControlProperties as FileUploaderProperties)
                   ?? new FileUploaderProperties();
        }
    }
}
