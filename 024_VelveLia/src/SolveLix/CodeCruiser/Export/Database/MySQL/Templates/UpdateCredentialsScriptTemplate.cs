using System.CodeDom.Compiler;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Sql;
using static SolveLix.Data.Contracts.Utils.StringHelper;
using SolveLix.Database.MySQL.Objects;

namespace SolveLix.CodeCruiser.Export.Database.MySQL.Templates {
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class UpdateCredentialsScriptTemplate : BaseTransformation<UpdateAdminCredentialsScriptExport>
    {
        public override string TransformText()
        {
            (string Schema, string TablePrefix) systemNamespace = ((MySQLConnectionSettings)ScriptObject.DatabaseConnectionSettings).GetSystemNamespace();
            this.Write("/*****************  Update Admin account credentials  ******************************/\r\n" +
                    "\r\n-- Set admin account name = \'");
            this.Write(this.ToStringHelper.ToStringWithCulture((ScriptObject.AdminLogin ?? string.Empty).Replace("\r", " ").Replace("\n", " ")));
            this.Write("\' and password\r\nUPDATE `");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.Schema));
            this.Write("`.`");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.TablePrefix));
            this.Write("users`\r\nSET account_name = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptUtils.GetStringConstant(ScriptObject.AdminLogin, true)));
            this.Write(", password_hash = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(HexProcessor.ToHex(ScriptObject.AdminPasswordHash, true)));
            this.Write("\r\nWHERE Id = 1;");
            return this.GenerationEnvironment.ToString();
        }
    }
}
