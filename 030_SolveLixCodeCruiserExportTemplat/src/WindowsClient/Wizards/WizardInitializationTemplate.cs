using System.CodeDom.Compiler;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.CodeCruiser.Export.Data.Wizards.WinClient;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Wizards
{
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class WizardInitializationTemplate : BaseTransformation<WizardInitializationExport>
    {
        public override string TransformText()
        {
            var usedServices = ScriptObject.Inputs.GetUsedServices();

            PrintUsings(from s in usedServices select s.GetNamespace(Usings),
                "System", "BusinessFramework.Client.Contracts.Wizards", Context.Usings.Entities);
            Write("\r\nnamespace ");
            Write(ToStringHelper.ToStringWithCulture(Context.Namespace));
            Write("\r\n{\r\n    public sealed class ");
            Write(ToStringHelper.ToStringWithCulture(Context.ClassName));
            Write(" : CodeBehind.CodeBehind");
            Write(ToStringHelper.ToStringWithCulture(Context.ClassName));
            Write("\r\n    {\r\n        /// <summary>\r\n        /// Ctor\r\n        /// </summary>\r\n        public ");
            Write(ToStringHelper.ToStringWithCulture(Context.ClassName));
            Write("(\r\n        //--  custom dependencies\r\n\t\t//-- /custom dependencies\r\n        ");
            Write(ToStringHelper.ToStringWithCulture(UsageHelper.GetDependenciesParams(usedServices, null, true)));
            Write(")\r\n            :base(");
            Write(ToStringHelper.ToStringWithCulture(UsageHelper.GetDependenciesParams(usedServices, null, false)));
            Write(")\r\n        {\r\n        }\r\n    }\r\n}");
            return GenerationEnvironment.ToString();
        }
    }
}
