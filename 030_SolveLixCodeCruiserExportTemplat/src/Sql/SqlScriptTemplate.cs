using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Sql;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Sql;

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
public class SqlScriptTemplate : BaseTransformation<SqlScriptExport>
{
    public override string TransformText()
    {
        Write(ToStringHelper.ToStringWithCulture(ScriptObject.CreationScript));
        return GenerationEnvironment.ToString();
    }
}
