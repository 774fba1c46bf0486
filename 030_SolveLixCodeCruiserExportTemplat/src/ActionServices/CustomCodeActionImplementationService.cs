using System.Linq;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices
{
    /// <summary>
    /// Action Implementation service custom code
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CustomCodeActionImplementationService : BaseTransformation<Data.ActionImplementations.IActionImplementationServiceExport>
    {
        public override string TransformText()
        {
            PrintUsings("System", "BusinessFramework.Contracts.Reporting", "System.Collections.Generic");

            var dependencies = ScriptObject.GetUsedServices(Context).OrderBy(s => s.VariableName).ToArray();

            Write("\r\nnamespace " + Context.Namespace + "\r\n{\r\n");
            this.PrintSummaryComment(ScriptObject.Data.Description, "    ");
            Write("    public sealed class " + Context.ClassName + " : CodeBehind.CodeBehind" + Context.ClassName + "\r\n");
            Write("    {\r\n");
            if (dependencies.Length > 0)
            {
                Write("        /// <summary>\r\n        /// Ctor\r\n        /// </summary>\r\n");
                Write("        public " + Context.ClassName + "(\r\n");
                Write("            //--  custom dependencies\r\n");
                Write("            //-- /custom dependencies\r\n");
                Write("            ");
                this.PrintConstructorDependencyParameters(dependencies, "", true);
                Write(") \r\n            : base(");
                this.PrintConstructorDependencyParameters(dependencies, "", false);
                Write(")\r\n        {\r\n        }\r\n\r\n");
            }

            PushIndent("        ");
            foreach (var action in ScriptObject.GetMethods(Context.TypesManager, ScriptObject.IncludePrivate).Where(m => ScriptObject.IsMethodHasImplementation(m)))
            {
                this.PrintMethodSignature(action.Signature, TypesManager, "public override", indent: null, skipComment: true, printInheritDoc: true);
                WriteLine(Context.Transform(action.ToCustomCode(), Platform));
            }
            PopIndent();

            Write("    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
