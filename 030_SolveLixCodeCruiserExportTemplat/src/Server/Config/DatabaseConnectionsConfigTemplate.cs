using SolveLix.CodeCruiser.Data.Contracts.Connections;
using SolveLix.CodeCruiser.Export.Data.Configuration;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Server.Config;

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
public class DatabaseConnectionsConfigTemplate : BaseTransformation<DatabaseConnectionsConfigExport>
{
    public override string TransformText()
    {
        Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<connectionStrings>\r\n");
        foreach (IDatabaseConnection connection in ScriptObject.Connections)
        {
            Write("    <add name=\"");
            Write(ToStringHelper.ToStringWithCulture((connection).Name));
            Write("\" connectionString=\"");
            Write(ToStringHelper.ToStringWithCulture((connection).Settings.ConnectionString));
            Write("\" providerName=\"");
            Write(ToStringHelper.ToStringWithCulture((connection).Settings.Provider));
            Write("\" />\r\n");
        }
        Write("</connectionStrings>");
        return GenerationEnvironment.ToString();
    }
}
