using SolveLix.CodeCruiser.Export.Data.Configuration;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Server.Config;

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
public class AppsettingsConfigTemplate : BaseTransformation<AppsettingsConfigExport>
{
    public override string TransformText()
    {
        Write(ToStringHelper.ToStringWithCulture(ScriptObject.GetBody()));
        return GenerationEnvironment.ToString();
    }
}
