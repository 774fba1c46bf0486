using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Sql;
using SolveLix.Database.PostgreSQL.Objects;
using HexProcessor = SolveLix.Data.Contracts.Utils.StringHelper.HexProcessor;

namespace SolveLix.CodeCruiser.Export.Database.PostgreSQL.Templates
{
    /// <summary>
    /// Generates the PostgreSQL script that updates admin account credentials
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class UpdateCredentialsScriptTemplate : BaseTransformation<UpdateAdminCredentialsScriptExport>
    {
        public override string TransformText()
        {
            var ns = ((PostgreSQLConnectionSettings)this.ScriptObject.DatabaseConnectionSettings).GetSystemNamespace();
            var prefix = this.ToStringHelper.ToStringWithCulture(ns.Item1) + "." + this.ToStringHelper.ToStringWithCulture(ns.Item2);

            /*****************  Update Admin account credentials  ******************************/
            this.Write("/*****************  Update Admin account credentials  ******************************/\r\n\r\n");

            var adminLogin = this.ToStringHelper.ToStringWithCulture((this.ScriptObject.AdminLogin ?? string.Empty).Replace("\r", " ").Replace("\n", " "));
            this.Write($"--Set admin account name = '{adminLogin}' and password\r\n");

            var accountName = this.ToStringHelper.ToStringWithCulture(ScriptUtils.GetStringConstant(this.ScriptObject.AdminLogin, true));
            var passwordHash = this.ToStringHelper.ToStringWithCulture(HexProcessor.ToHex(this.ScriptObject.AdminPasswordHash, false));
            this.Write($"UPDATE {prefix}users\r\n");
            this.Write($"SET account_name = {accountName}, password_hash = '\\x{passwordHash}'\r\n");
            this.Write("WHERE id = 1;\r\n--GO");

            return this.GenerationEnvironment.ToString();
        }
    }
}
