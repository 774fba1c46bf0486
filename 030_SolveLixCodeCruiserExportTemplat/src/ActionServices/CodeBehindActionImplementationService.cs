using System.Linq;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices
{
    /// <summary>
    /// Action Implementation service CodeBehind
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CodeBehindActionImplementationService : Data.Contracts.Templates.BaseTransformation<Data.CodeBehindExport<Data.ActionImplementations.IActionImplementationServiceExport>>
    {
        public override string TransformText()
        {
            var serviceData = ScriptObject.Data;
            var dependencies = serviceData.GetUsedServices(Context).OrderBy(s => s.VariableName).ToArray();
            PrintUsings("System.Collections.Generic", "{0}.Contracts", "BusinessFramework.Contracts.Reporting", Context.RootNamespace + ".Properties", Usings.ClientActionServiceInterfaces, Usings.ServerActionServiceInterfaces);

            Write("\r\nnamespace " + Context.Namespace + "\r\n{\r\n");
            this.PrintSummaryComment("Code behind" + serviceData.Data.Description, "    ");
            Write("    public abstract partial class " + Context.ClassName + " : " + serviceData.Data.InterfaceCodeName + "\r\n");
            Write("    {\r\n");
            if (dependencies.Length > 0)
            {
                Write("        /// <summary>\r\n        /// Ctor\r\n        /// </summary>\r\n");
                Write("        protected " + Context.ClassName + "(");
                this.PrintConstructorDependencyParameters(dependencies, "", true);
                Write(") \r\n            : base()\r\n        {\r\n");
                this.PrintClrConstructorInitDependencies(dependencies, "            ");
                Write("        }\r\n\r\n");
                this.PrintClrDependencyProperties(dependencies, "        ", "protected ", "private ");
                Write("\r\n");
            }

            PushIndent("        ");
            foreach (var action in serviceData.GetMethods(Context.TypesManager, serviceData.IncludePrivate))
            {
                if (serviceData.IsMethodHasImplementation(action))
                {
                    this.PrintMethodSignature(action.Signature, TypesManager, "public abstract", indent: null, skipComment: true, postfix: ";", printInheritDoc: true);
                }
                else
                {
                    this.PrintMethodSignature(action.Signature, TypesManager, "public virtual", indent: null, skipComment: true, printInheritDoc: true);
                    WriteLine(Context.Transform(action.ToCodeBehind(), Platform));
                }
            }
            PopIndent();

            Write("    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
