using System;

using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.Common;

using System;
using SolveLix.CodeCruiser.Export.Data.Sql;
using static SolveLix.Data.Contracts.Utils.StringHelper;
using static System.Environment;

namespace SolveLix.CodeCruiser.Export.Database.MSSQL.Templates
{
    using System;

    /// <summary>
    /// Class to produce the template output
    /// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class UpdateCredentialsScriptTemplate : CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<UpdateAdminCredentialsScriptExport>
	{
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
        this.Write("/*****************  Update Admin account credentials  ******************************/" +
				"\r\nSET NOCOUNT ON;\r\n\r\n--Set admin account name = \'" + this.ToStringHelper.ToStringWithCulture(ScriptUtils.GetCommentText(ScriptObject.AdminLogin)) +
				"\' and password" + "\r\n" +
				"UPDATE [CCSystem].[Users] " + "\r\n" +
				"SET AccountName = "  + this.ToStringHelper.ToStringWithCulture(ScriptUtils.GetStringConstant(ScriptObject.AdminLogin)) +
				", PasswordHash = " + this.ToStringHelper.ToStringWithCulture(HexProcessor.ToHex(ScriptObject.AdminPasswordHash, true)) + " " +
				"\r\nWHERE Id = 1");
			return this.GenerationEnvironment.ToString();
        }
    }
}
