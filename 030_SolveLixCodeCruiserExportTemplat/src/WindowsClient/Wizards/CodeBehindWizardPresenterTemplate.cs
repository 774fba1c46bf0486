using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Wizards {
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
public class CodeBehindWizardPresenterTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.CodeBehindExport<SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.WizardPresenter>> {
    public override string TransformText() {
        SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.WizardPresenter data = this.ScriptObject.Data;
        this.PrintUsings(new string[] {
                "System",
                "System.Collections.Generic",
                "System.ComponentModel",
                "System.Diagnostics",
                "System.Linq",
                "BusinessFramework.Client.Contracts",
                "BusinessFramework.Client.Contracts.DataObjects",
                "BusinessFramework.Client.WinForms.IG.Wizard",
                this.Context.Usings.EnumTypes,
                this.Context.Usings.CustomTypes,
                this.Context.Usings.Entities,
                "{0}.Common.Wizards",
                this.Context.Usings.EntityKeys});
        this.Write("\r\nnamespace ");
        this.Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
        this.Write("\r\n{\r\n    internal abstract class ");
        this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
        this.Write(" : BaseWizardPresenter");
        this.Write(this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Export.Data.Wizards.WinClient.WizardExportExtensions.GetPresenterTypeParameters(data.Parent.OriginWizard, Context.TypesManager)));
        this.Write("\r\n    {\r\n");
        string[] eventHandlerControlsCode0 = data.GetControlsCode((SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.WizardPageLegacy page, 
                    SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl control) => control.GetWizardPresenterOnWizardSetCode(page, TemplatesPlatformController.PlatformInternal, Context), 
                    (SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl c) => c.NeedInit);
        if (eventHandlerControlsCode0.Length > 0) {
            this.Write("\r\n        protected override void OnWizardSet()\r\n        {\r\n            base.OnWizardSet();\r\n\r\n");
            this.WriteLines(eventHandlerControlsCode0);
            this.Write("            \r\n        }\r\n");
        }
        string[] eventHandlerControlsCode1 = data.GetControlsCode((SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.WizardPageLegacy page, 
                    SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl control) => control.GetWizardPresenterOnBeforeWizardShownCode(page, TemplatesPlatformController.PlatformInternal, Context), 
                    (SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl c) => c.NeedInit);
        if (eventHandlerControlsCode1.Length > 0) {
            this.Write("\r\n        protected override void OnWizardShown()\r\n        {\r\n\r\n");
            this.WriteLines(eventHandlerControlsCode1);
            this.Write("        \r\n    \r\n            base.OnWizardShown();\r\n        }\r\n");
        }
        string[] eventHandlerControlsCode2 = data.GetControlsCode((SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.WizardPageLegacy page, 
                    SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl control) => control.GetWizardPresenterOnBeforeWizardShowCode(page, TemplatesPlatformController.PlatformInternal, Context), 
                    (SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl c) => c.NeedInit);
        if (eventHandlerControlsCode2.Length > 0) {
            this.Write("\r\n        protected override void OnBeforeWizardShow(object sender, EventArgs e)\r\n        {\r\n            base.OnBeforeWizardShow(sender, e);\r\n\r\n");
            this.WriteLines(eventHandlerControlsCode2);
            this.Write("            \r\n        }\r\n");
        }
        string[] eventHandlerControlsCode3 = data
                .GetControlsCode((SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.WizardPageLegacy page,
                    SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl control) =>
                    control.GetWizardOnCommitCode(page, TemplatesPlatformController.PlatformInternal, Context),
                    (SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl c) => c.NeedInit);
        if (eventHandlerControlsCode3.Length > 0) {
            this.Write("        protected override void OnWizardCommit(object sender, System.EventArgs e)\r\n  " +
                       "      {\r\n\r\n        ");
            this.WriteLines(eventHandlerControlsCode3);
            this.Write("\r\n            base.OnWizardCommit(sender, e);\r\n\r\n        }\r\n");
        }
        string[] eventHandlerControlsCode4 = data.GetControlsCode((SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.WizardPageLegacy page, 
                    SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl control) => control.GetWizardPresenterOnObjectChangedCode(page, TemplatesPlatformController.PlatformInternal, Context), 
                    null);
        if (eventHandlerControlsCode4.Length > 0) {
            this.Write("\r\n        protected override void OnObjectChanged()\r\n        {\r\n");
            this.WriteLines(eventHandlerControlsCode4);
            this.Write("            \r\n        }\r\n");
        }
        string[] eventHandlerControlsCode5 = data.GetControlsCode((SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.WizardPageLegacy page, 
                    SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl control) => control.GetWizardPresenterOnObjectPropertyChangedCode(page.Wizard.OriginWizard, page, TemplatesPlatformController.PlatformInternal, Context),
                    (SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl c) => c.NeedInit);
        this.Write("\r\n        protected override void OnObjectPropertyChanged(PropertyChangedEventArgs e)\r\n   " +
                   "     {\r\n");
        this.WriteLines(eventHandlerControlsCode5);
        this.Write("\r\n");
        foreach(SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.WizardPageLegacy page in data.Parent.GetAllPages()) {
            List<SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl> pageControls = page.GetDesigner().Controls
                            .Where((SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl c) => !c.IsLabelControl &&
                                c.BindingMember.Type == SolveLix.CodeCruiser.Data.Contracts.Wizards.BindingMemberType.Property).ToList();
            if (pageControls.Count > 0) {
                this.Write("            Wizard.");
                this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                this.Write(".SuspendLayout();\r\n            switch(e.PropertyName)\r\n            {\r\n");
                foreach(SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl control in pageControls) {
                    this.Write("            case \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(control.BindingMember.CodeName));
                    this.Write("\":\r\n                Wizard.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                    this.Write(".");
                    this.Write(this.ToStringHelper.ToStringWithCulture(control.ControlHolderName));
                    this.Write(".Error = Get");
                    this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                    this.Write("_");
                    this.Write(this.ToStringHelper.ToStringWithCulture(control.MethodPartName));
                    this.Write("Validate();\r\n                Wizard.RefreshStepValidationStyle(Wizard.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                    this.Write(");\r\n                break;\r\n");
            
                }
                this.Write("            }\r\n            Wizard.");
                this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                this.Write(".ResumeLayout(true);\r\n\r\n");
            
            }
        }
        this.Write("        }\r\n");
        this.Write("\r\n        protected override void OnWizardParameterChanged(PropertyChangedEventArgs e)" +
                   "\r\n        {\r\n");
        foreach(SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.WizardPageLegacy page in data.Parent.GetAllPages()) {
            List<SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl> pageControls = page.GetDesigner().Controls
                            .Where((SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl c) => !c.IsLabelControl &&
                                c.BindingMember.Type == SolveLix.CodeCruiser.Data.Contracts.Wizards.BindingMemberType.WizardParameter).ToList();
            if (pageControls.Count > 0) {
                this.Write("            Wizard.");
                this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                this.Write(".SuspendLayout();\r\n            switch(e.PropertyName)\r\n            {\r\n");
                foreach(SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl control in pageControls) {
                    this.Write("            case \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(control.BindingMember.CodeName));
                    this.Write("\":\r\n                Wizard.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                    this.Write(".");
                    this.Write(this.ToStringHelper.ToStringWithCulture(control.ControlHolderName));
                    this.Write(".Error = Get");
                    this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                    this.Write("_");
                    this.Write(this.ToStringHelper.ToStringWithCulture(control.MethodPartName));
                    this.Write("Validate();\r\n                Wizard.RefreshStepValidationStyle(Wizard.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                    this.Write(");\r\n                break;\r\n");
            
                }
                this.Write("            }\r\n            Wizard.");
                this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                this.Write(".ResumeLayout(true);\r\n\r\n");
            
            }
        }
        this.Write("\r\n        }\r\n\r\n");
        this.WriteLines(data.GetControlsCode((SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.WizardPageLegacy page, 
                                SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl control) => control.GetWizardPresenterCode(page.Wizard.OriginWizard, page, TemplatesPlatformController.PlatformInternal, Context),
                       null));
        this.Write("    \r\n        protected sealed override void RefreshVisibility()\r\n        {\r\n");
        foreach(SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.WizardPageLegacy page in data.Parent.GetAllPages()) {
            this.Write("            Wizard.");
            this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
            this.Write(".SuspendLayout();\r\n");
            foreach(SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl control in page.GetDesigner()
                                .Controls.Where((SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl c) => !c.IsLabelControl)) {
                this.Write("            Wizard.");
                this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                this.Write(".");
                this.Write(this.ToStringHelper.ToStringWithCulture(control.ControlHolderName));
                this.Write(".Visible = Get");
                this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                this.Write("_");
                this.Write(this.ToStringHelper.ToStringWithCulture(control.MethodPartName));
                this.Write("Visibility();\r\n");
            
            }
            this.Write("            Wizard.");
            this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
            this.Write(".ResumeLayout(true);\r\n\r\n");
        
        }
        this.Write("        }\r\n\r\n        protected sealed override void RefreshAccessibility()\r\n       " +
                   " {\r\n");
        foreach(SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.WizardPageLegacy page in data.Parent.GetAllPages()) {
            this.Write("            Wizard.");
            this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
            this.Write(".SuspendLayout();\r\n");
            foreach(SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl control in page.GetDesigner()
                                .Controls.Where((SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl c) => !c.IsLabelControl)) {
                this.Write("            Wizard.");
                this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                this.Write(".");
                this.Write(this.ToStringHelper.ToStringWithCulture(control.ControlHolderName));
                this.Write(".ReadOnly = !Get");
                this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                this.Write("_");
                this.Write(this.ToStringHelper.ToStringWithCulture(control.MethodPartName));
                this.Write("Acessibility();\r\n");
            
            }
            this.Write("            Wizard.");
            this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
            this.Write(".ResumeLayout(true);\r\n\r\n");
        
        }
        this.Write("        }\r\n\r\n        protected sealed override void RefreshRequiredStyles()\r\n       " +
                   " {\r\n");
        foreach(SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.WizardPageLegacy page in data.Parent.GetAllPages()) {
            this.Write("            Wizard.");
            this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
            this.Write(".SuspendLayout();\r\n");
            foreach(SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl control in page.GetDesigner()
                                .Controls.Where((SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl c) => !c.IsLabelControl)) {
                this.Write("            Wizard.");
                this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                this.Write(".");
                this.Write(this.ToStringHelper.ToStringWithCulture(control.ControlHolderName));
                this.Write(".RequiredStyle = Get");
                this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                this.Write("_");
                this.Write(this.ToStringHelper.ToStringWithCulture(control.MethodPartName));
                this.Write("RequiredStyle();\r\n");
            
            }
            this.Write("            Wizard.");
            this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
            this.Write(".ResumeLayout(true);\r\n\r\n");
        
        }
        this.Write("        }\r\n\r\n        public sealed override void ValidateControls(BaseWizardPage" +
                   " page = null)\r\n        {\r\n");
        foreach(SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.WizardPageLegacy page in data.Parent.GetAllPages()) {
            this.Write("            if (page == null || ReferenceEquals(Wizard.");
            this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
            this.Write(", page))\r\n            {\r\n                Wizard.");
            this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
            this.Write(".SuspendLayout();\r\n");
            foreach(SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl control in page.GetDesigner()
                                .Controls.Where((SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl c) => !c.IsLabelControl)) {
                this.Write("                Wizard.");
                this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                this.Write(".");
                this.Write(this.ToStringHelper.ToStringWithCulture(control.ControlHolderName));
                this.Write(".Error = Get");
                this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                this.Write("_");
                this.Write(this.ToStringHelper.ToStringWithCulture(control.MethodPartName));
                this.Write("Validate();\r\n");
            
            }
            this.Write("                Wizard.");
            this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
            this.Write(".ResumeLayout(true);\r\n            }\r\n");
        
        }
        this.Write("        }\r\n\r\n");
        foreach(SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.WizardPageLegacy page in data.Parent.GetAllPages()) {
            foreach(SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl control in page.GetDesigner().Controls
                                .Where((SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.DesignerControl c) => !c.IsLabelControl)) {
                string visibilityCondition = control.BindingMember.Type == SolveLix.CodeCruiser.Data.Contracts.Wizards.BindingMemberType.Property ?
                                $"CurrentObject.IsPropertyVisible(\"{control.BindingMember.CodeName}\")" :
                                            string.Empty;
                string requiredStyleCondition = control.BindingMember.Type == SolveLix.CodeCruiser.Data.Contracts.Wizards.BindingMemberType.Property ?
                                $"CurrentObject.IsPropertyRequired(\"{control.BindingMember.CodeName}\")" : "false";
                string validateControlCondition = control.DataObject is SolveLix.CodeCruiser.Data.Contracts.Common.IEntity &&
                                control.BindingMember.Type == SolveLix.CodeCruiser.Data.Contracts.Wizards.BindingMemberType.Property ?
                                $"CurrentObject.GetPropertyValidation(\"{control.BindingMember.CodeName}\")" : "null";

                this.Write("        protected virtual bool Get");
                this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                this.Write("_");
                this.Write(this.ToStringHelper.ToStringWithCulture(control.MethodPartName));
                this.Write("Visibility()\r\n        {\r\n            return ");
                this.Write(this.ToStringHelper.ToStringWithCulture(WinClientWizardExtensions.ResolveConditionForWizardPresenter(this.ScriptObject.Data.Parent, TypesManager, control.VisibilityCondition, visibilityCondition, null)));
                this.Write(";\r\n        }\r\n\r\n        protected virtual bool Get");
                this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                this.Write("_");
                this.Write(this.ToStringHelper.ToStringWithCulture(control.MethodPartName));
                this.Write("Acessibility()\r\n        {\r\n            return ");
                this.Write(this.ToStringHelper.ToStringWithCulture(control.IsReadOnly ? "false" : WinClientWizardExtensions.ResolveConditionForWizardPresenter(this.ScriptObject.Data.Parent, TypesManager, control.AccessibilityCondition, null, null)));
                this.Write(";\r\n        }\r\n\r\n        protected virtual bool Get");
                this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                this.Write("_");
                this.Write(this.ToStringHelper.ToStringWithCulture(control.MethodPartName));
                this.Write("RequiredStyle()\r\n        {\r\n            return ");
                this.Write(this.ToStringHelper.ToStringWithCulture(WinClientWizardExtensions.ResolveConditionForWizardPresenter(this.ScriptObject.Data.Parent, TypesManager, control.RequiredStyleCondition, requiredStyleCondition, null)));
                this.Write(";\r\n        }\r\n\r\n        protected virtual string Get");
                this.Write(this.ToStringHelper.ToStringWithCulture(page.CodeName));
                this.Write("_");
                this.Write(this.ToStringHelper.ToStringWithCulture(control.MethodPartName));
                this.Write("Validate()\r\n        {\r\n            return ");
                this.Write(this.ToStringHelper.ToStringWithCulture(validateControlCondition));
                this.Write(";\r\n        }\r\n");
            }
        }
        this.Write("    }\r\n}");
        return this.GenerationEnvironment.ToString();
    }
}
}
