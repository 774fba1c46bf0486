using System;
using System.Linq;

using System.Linq;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Sql;
using SolveLix.Common;
using static System.Environment;

using System;
using static SolveLix.Data.Contracts.Utils.StringHelper;

namespace SolveLix.CodeCruiser.Export.Database.MSSQL.Templates
{
    using System;

    /// <summary>
    /// Class to produce the template output
    /// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class DomainInitializationScriptTemplate : CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<DomainInitializationScriptExport>
	{
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            this.Write("SET NOCOUNT ON;" + "\r\n" +
				"GO" + "\r\n" +
				"/*****************  Update Objects  ******************************/" + "\r\n" +
				"DECLARE @ObjectsUpdate CCSystem.SysObjectsUpdateUDT" + "\r\n");
            
			var insertGen = new MSSQLInsertValuesGenerator();

            foreach (var part in ScriptObject.SysObjects.Chunk(500))
            {
                insertGen.Clear();

                this.Write("\r\n" +
					"INSERT INTO @ObjectsUpdate" + "\r\n" +
					"VALUES" + "\r\n");

                foreach (var i in part)
                {
                    this.Write(" " + this.ToStringHelper.ToStringWithCulture(insertGen.NextRow(
						i.ObjectId.ToSql(),
						i.ParentId.ToSql(),
						((int) i.Type).ToString("D"),
						i.CodeName.ToSql(),
						i.DisplayName.ToSql(true),
						i.Description.ToSql(true),
						i.Guid.ToSql(),
						i.DbObject.SchemaName.ToSql(),
						i.DbObject.ObjectName.ToSql(),
						i.DbObject.FieldName.ToSql()
                    )) + "\r\n");
                }
            }

            this.Write("\r\n" +
				"EXEC CCSystem.UpdateSysObjects @ObjectsUpdate" + "\r\n");

            this.Write("\r\n" +
				"/***************** Update Permissions ******************************/" + "\r\n" +
				"DECLARE @Permissions CCSystem.PermissionsUDT" + "\r\n");

            foreach (var part in ScriptObject.Permissions.Chunk(500))
            {
                insertGen.Clear();

                this.Write("\r\n" +
					"INSERT INTO @Permissions" + "\r\n" +
					"VALUES" + "\r\n");

                insertGen.Clear();
                foreach (var p in part)
                {
                    this.Write(" " + this.ToStringHelper.ToStringWithCulture(insertGen.NextRow(
						p.Id.ToSql(),
						((int) p.Type).ToString("D"),
						p.CodeName.ToSql(),
						p.DisplayName.ToSql(true),
						p.Description.ToSql(true),
						p.ObjectId.ToSql(),
						p.Guid.ToSql()
                    )) + "\r\n");
                }
            }

            this.Write("\r\n" +
				"EXEC CCSystem.UpdatePermissions @Permissions" + "\r\n" +
				"" + "\r\n");

            if (ScriptObject.FileLinksFields.Count > 0)
            {
                this.Write("/***************** Update Files metadata ******************************/" +
					"\r\n");

                foreach (var field in ScriptObject.FileLinksFields)
                {
                    this.Write("--" + this.ToStringHelper.ToStringWithCulture(
					    field.DbObject.SchemaName) + "." + this.ToStringHelper.ToStringWithCulture(
					    field.DbObject.ObjectName) +
					    "\r\n" +
					    "UPDATE files" + "\r\n" +
					    "SET FieldId = " + this.ToStringHelper.ToStringWithCulture(field.ObjectId) + "" + "\r\n" +
					    "FROM CCSystem.Files files " + "\r\n" +
					    "INNER JOIN " + this.ToStringHelper.ToStringWithCulture(
					        field.DbObject.SchemaName) + "." + this.ToStringHelper.ToStringWithCulture(
					        field.DbObject.ObjectName) +
					    " holder ON files.Id = holder." + this.ToStringHelper.ToStringWithCulture(
					        field.DbObject.FieldName) + "\r\n" +
					    "" + "\r\n");
                }
            }

            this.Write("" + "\r\n" +
				"--Add default Admin account" + "\r\n" +
				"IF(NOT EXISTS(SELECT * FROM CCSystem.Users WHERE Id = 1))" + "\r\n" +
				"BEGIN " + "\r\n" +
				" SET IDENTITY_INSERT CCSystem.Users ON" + "\r\n" +
				" --Set admin password" + "\r\n" +
				" INSERT [CCSystem].[Users] ([Id], [AccountName], [DisplayName], [IsSystemUser], [IsDeactivated], [PasswordHash], [FullAccess], [IsEmailConfirmed])" + "\r\n" +
				" VALUES " + "\r\n" +
				"   (1, " + this.ToStringHelper.ToStringWithCulture(
				    ScriptUtils.GetStringConstant(ScriptObject.AdminLogin)) + ", N\'Administrator\', 0, 0, " + this.ToStringHelper.ToStringWithCulture(
				    HexProcessor.ToHex(ScriptObject.AdminPasswordHash, true)) + ", 1, 1)" + "\r\n" +
				"   " + "\r\n" +
				" SET IDENTITY_INSERT CCSystem.Users OFF" + "\r\n" +
				"END" + "\r\n" +
				"" + "\r\n" +
				"IF(NOT EXISTS(SELECT * FROM CCSystem.Users WHERE Id = 1 AND AccountName = " + this.ToStringHelper.ToStringWithCulture(
				    ScriptUtils.GetStringConstant(ScriptObject.AdminLogin)) + "))" + "\r\n" +
				"BEGIN" + "\r\n" +
				" UPDATE CCSystem.Users" + "\r\n" +
				" SET AccountName = " + this.ToStringHelper.ToStringWithCulture(
				    ScriptUtils.GetStringConstant(ScriptObject.AdminLogin)) + "" + "\r\n" +
				" WHERE Id = 1 " + "\r\n" +
				"END" + "\r\n" +
				"" + "\r\n" +
				"UPDATE CCSystem.Info SET DomainVersion = \'" + this.ToStringHelper.ToStringWithCulture(
				    ScriptObject.DomainVersion.ToString()) + "\', LastInitialization = GETUTCDATE()");
			return this.GenerationEnvironment.ToString();
        }
    }
}
