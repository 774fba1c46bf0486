using System;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices.Methods
{
    /// <summary>
    /// Action Execute custom method clause
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class CustomCodeCommonMethod : Data.Contracts.Templates.BaseTransformation<CustomCodeMethodExport<Data.ActionImplementations.Methods.IActionImplementationMethodExport>>
    {
        public override string TransformText()
        {
            this.Write("{\r\n    throw new NotImplementedException();\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
