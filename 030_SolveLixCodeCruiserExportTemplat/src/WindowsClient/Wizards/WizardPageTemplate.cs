using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using SolveLix.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient;
using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Base.Complex;
using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Wizards
{
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class WizardPageTemplate : BaseTransformation<WizardPageLegacy>
    {
        public override string TransformText()
        {
            PrintUsings(
                "System", "System.Linq", "System.Collections.Generic", "System.ComponentModel", "System.Diagnostics",
                "BusinessFramework.Client.Contracts.Controls", "BusinessFramework.Client.WinForms.IG.Controls",
                "BusinessFramework.Client.WinForms.IG.Controls.DataGrid", "BusinessFramework.Client.WinForms.IG.Controls.PictureControl",
                "BusinessFramework.Client.WinForms.IG.Utils", "BusinessFramework.Client.WinForms.IG.Wizard",
                Context.Usings.CustomTypes, Context.Usings.EnumTypes, Context.Usings.Entities,
                "{0}.Common.Wizards");
            foreach (string codeUsing in ControlsNeedInit.SelectMany(c => c.GetUsingStrings(TemplatesPlatformController.PlatformInternal, Context)).Distinct()) 
			{
            WriteLine(codeUsing);
            }
            Write("\r\nnamespace ");
            Write(ToStringHelper.ToStringWithCulture(Context.Namespace));
            Write("\r\n{\r\n    [ToolboxItem(false)]\r\n    public partial class ");
            Write(ToStringHelper.ToStringWithCulture(Context.ClassName));
            Write(" : BaseWizardPage\r\n    {\r\n");
            if (IsGridEditorPage) {
            Write("\r\n        private ");
            Write(ToStringHelper.ToStringWithCulture(GridEditorPresenter));
            Write(" _presenter;\r\n\r\n");
            }
            Write("        public ");
            Write(ToStringHelper.ToStringWithCulture(Context.ClassName));
            Write("()\r\n        {\r\n            InitializeComponent();\r\n            InitializeHelpProvider(\"");
            Write(ToStringHelper.ToStringWithCulture(HelpTag.ToString()));
            Write("\");\r\n\r\n");
            foreach (var controlData in Designer.Controls.Where(c => !c.IsLabelControl)) {
            Write("            ");
            Write(ToStringHelper.ToStringWithCulture(controlData.ControlHolderName));
            Write(" = new PropertyControlHolder<");
            Write(ToStringHelper.ToStringWithCulture(controlData.Name));
            Write(">(");
            Write(ToStringHelper.ToStringWithCulture(controlData.HasLabel ? ((CodeTransformationBusinessObject<DesignerControl>)controlData.Label).Variable : "null"));
            Write(", ");
            Write(ToStringHelper.ToStringWithCulture(((CodeTransformationBusinessObject<DesignerControl>)controlData).Variable));
            Write(", errorProvider, \"");
            Write(ToStringHelper.ToStringWithCulture(controlData.BindingMember.Name));
            Write("\");\r\n");
            }
            Write("\r\n");
            foreach (string letter in Designer.Controls.Select(c => c.GetCodePageConstructorStrings(true, TemplatesPlatformController.PlatformInternal, Context)).Where(l => !string.IsNullOrWhiteSpace(l)).ToArray()) {
            WriteLine(letter);
            }
            Write("        }\r\n\r\n");
            foreach (var controlData in Designer.Controls.Where(c => !c.IsLabelControl)) {
            Write("        public PropertyControlHolder<");
            Write(ToStringHelper.ToStringWithCulture(controlData.Name));
            Write("> ");
            Write(ToStringHelper.ToStringWithCulture(controlData.ControlHolderName));
            Write(" { get; private set; }\r\n");
            }
            Write("\r\n        public override IPropertyControlHolder[] GetPropertyControlHolders()\r\n        {\r\n            return new IPropertyControlHolder[]\r\n            {\r\n");
            foreach (var controlData in Designer.Controls.Where(c => !c.IsLabelControl)) {
            Write("                 ");
            Write(ToStringHelper.ToStringWithCulture(controlData.ControlHolderName));
            Write(",\r\n");
            }
            Write("            };\r\n        }\r\n\r\n        public ");
            Write(ToStringHelper.ToStringWithCulture(DataObject.CodeName));
            Write(" CurrentObject\r\n        {\r\n            [DebuggerStepThrough]\r\n            get { return (");
            Write(ToStringHelper.ToStringWithCulture(DataObject.CodeName));
            Write(")dataObjectBindingSource.DataSource; }            \r\n        }\r\n\r\n");
            if (ScriptObject.Wizard.HasParameters) {
            Write("\r\n        public ");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.Wizard.OriginWizard.ParametersCodeName));
            Write(" Parameters\r\n        {\r\n            [DebuggerStepThrough]\r\n            get { return (");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.Wizard.OriginWizard.ParametersCodeName));
            Write(")parametersBindingSource.DataSource; }            \r\n        }\r\n");
            }
            Write("\r\n");
            if (IsGridEditorPage) {
            Write("\r\n        public UndoableObjectList<");
            Write(ToStringHelper.ToStringWithCulture(ChildEntity.Name));
            Write("> ");
            Write(ToStringHelper.ToStringWithCulture(GridEditorPresenterDataSource));
            Write(" { get; set; }\r\n");
            }
            if (ScriptObject.HasApplicableCondition) {
            Write("\r\n        public override bool GetConditionVisibility()\r\n        {\r\n            return ");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.Wizard.ResolveConditionForWizardPage(TypesManager, ScriptObject.ApplicableCondition)));
            Write(";\r\n        }\r\n");
            }
            if (ControlsNeedInit.Any()) {
                    string[] letters = ControlsNeedInit.Select(c => c.GetCodeInitializationStrings(true, TemplatesPlatformController.PlatformInternal, Context)).Where(l => !string.IsNullOrWhiteSpace(l)).ToArray();
                    if (letters.Any())
                    {
            Write("\r\n        protected override void InitControls()\r\n        {\r\n");
                        foreach(string letter in letters) 
						{
            WriteLine(letter);
                    }
            Write("            \r\n        }\r\n\r\n");
                    }

                    foreach (string letter in ControlsNeedInit.Select(c => c.GetWizardPageCode(TemplatesPlatformController.PlatformInternal, Context)).Where(l => !string.IsNullOrWhiteSpace(l))) 
					{
            WriteLine(letter);
                }
            }
            Write("        #region Acessibility\r\n");
            foreach(var controlData in Designer.Controls.Where(c => !c.IsLabelControl)) {
            Write("        public void SetAcessibility");
            Write(ToStringHelper.ToStringWithCulture(((CodeTransformationBusinessObject<DesignerControl>)controlData).Variable));
            Write("(bool value)\r\n        {\r\n            ");
            Write(ToStringHelper.ToStringWithCulture(((CodeTransformationBusinessObject<DesignerControl>)controlData).Variable));
            Write(".SetReadOnly(!value);\r\n        }\r\n");
            }
            Write("        #endregion\r\n    }\r\n}\r\n");
            return GenerationEnvironment.ToString();

        }

		private Designer _designer;
        public bool IsGridEditorPage { get { return false; } }
        public SolveLix.CodeCruiser.Data.DataObjects.DataObject ChildEntity { get { return null; } }
        public string GridEditorPresenter { get { return string.Empty; } }
        public string GridEditorPresenterDataSource { get { return string.Empty; } }
        public ITreeItemTypeDefinition DataObject { get { return ScriptObject.Wizard.DataObject; } }
        public int HelpTag { get { return ScriptObject.HelpTag; } }
        public Designer Designer { get { return _designer ?? (_designer = ScriptObject.GetDesigner(DataObject)); } }
        public IEnumerable<DesignerControl> ControlsNeedInit { get { return Designer.Controls.Where(cont => cont.NeedInit); } }
    }
}
