using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using System;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices.Methods
{
    /// <summary>
    /// Action Service GetMessage method clause
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CodeBehindGetMessage : Data.Contracts.Templates.BaseTransformation<CodeBehindMethodExport<Data.ActionImplementations.Methods.IActionImplementationGetMessageMethodExport>>
    {
        public override string TransformText()
        {
            Write("{\r\n");

            var resourceName = ScriptObject.Data.GetMessageResourceName(Context);
            if (ScriptObject.Data.HasPlaceHolders) {
                this.Write("    return string.Format(" + resourceName + ", " + ScriptObject.Data.Signature.GetParameters() + ");\r\n");
            } else {
                this.Write("    return " + resourceName + ";\r\n");
            }

            this.Write("}");

            return this.GenerationEnvironment.ToString();
        }
    }
}
