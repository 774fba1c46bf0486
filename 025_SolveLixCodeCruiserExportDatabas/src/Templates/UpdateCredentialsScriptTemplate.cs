using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using System.CodeDom.Compiler;
using SolveLix.CodeCruiser.Export.Data.Sql;
using static SolveLix.Data.Contracts.Utils.StringHelper;

namespace SolveLix.CodeCruiser.Export.Database.Oracle.Templates
{
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class UpdateCredentialsScriptTemplate : BaseTransformation<UpdateAdminCredentialsScriptExport>
    {
        /// <summary>
        /// Create the template output
        /// </summary>

        public override string TransformText()
        {
            this.Write("/*****************  Update Admin account credentials  ******************************/" +
                    "\r\n\r\n--Set admin account name = \'");
            this.Write(this.ToStringHelper.ToStringWithCulture((this.ScriptObject.AdminLogin ?? string.Empty).Replace("\r", " ").Replace("\n", " ")));
            this.Write("\' and password = \'");
            this.Write("********");
            this.Write("\'\r\nUPDATE \"CCSystem\".\"Users\"\r\nSET \"AccountName\" = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptUtils.GetStringConstant(this.ScriptObject.AdminLogin)));
            this.Write(", \"PasswordHash\" = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptUtils.GetStringConstant(HexProcessor.ToHex(this.ScriptObject.AdminPasswordHash, false), isUnicode:false)));
            this.Write("\r\nWHERE \"Id\" = 1\r\n--GO");
            return this.GenerationEnvironment.ToString();
        }
    }
}
