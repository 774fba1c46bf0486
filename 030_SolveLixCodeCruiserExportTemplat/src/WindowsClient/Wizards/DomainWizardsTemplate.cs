using System.CodeDom.Compiler;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Wizards.WinClient;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Wizards
{
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class DomainWizardsTemplate : BaseTransformation<DomainWizardsExport>
    {
        public override string TransformText()
        {
            PrintUsings("BusinessFramework.Client.Contracts.Wizards", Context.Usings.Entities, Context.Usings.CustomTypes, Context.Usings.EntityKeys);
            Write("namespace ");
            Write(ToStringHelper.ToStringWithCulture(Context.Namespace));
            Write("\r\n{\r\n    public static class ");
            Write(ToStringHelper.ToStringWithCulture(Context.ClassName));
            Write("\r\n    {\r\n        public static class Names\r\n        {\r\n ");
            foreach (Wizard wizard in ScriptObject.Wizards) {
            Write("        public const string ");
            Write(ToStringHelper.ToStringWithCulture(wizard.CodeName));
            Write(" = \"");
            Write(ToStringHelper.ToStringWithCulture(wizard.CodeName));
            Write("\";\r\n");
            }
            Write("      \r\n        }\r\n\r\n");
            foreach (Wizard wizard in ScriptObject.Wizards) {
			string wizardClassName = wizard.GetNameClass();
			string parametersInitialisationString = wizard.GetTypeParameters(Context.TypesManager, true);
            Write("        public static readonly ");
            Write(ToStringHelper.ToStringWithCulture(wizardClassName));
            Write(ToStringHelper.ToStringWithCulture(parametersInitialisationString));
            Write(" ");
            Write(ToStringHelper.ToStringWithCulture(wizard.CodeName));
            Write(" = new ");
            Write(ToStringHelper.ToStringWithCulture(wizardClassName));
            Write(ToStringHelper.ToStringWithCulture(parametersInitialisationString));
            Write("(Names.");
            Write(ToStringHelper.ToStringWithCulture(wizard.CodeName));
            Write(");\r\n");
            }
            Write("    }\r\n}");
            return GenerationEnvironment.ToString();
        }
    }
}
