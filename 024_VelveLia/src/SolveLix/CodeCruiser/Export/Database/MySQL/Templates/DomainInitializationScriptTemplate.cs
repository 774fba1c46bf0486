using System;
using System.CodeDom.Compiler;
using System.Linq;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Sql;
using static SolveLix.Data.Contracts.Utils.StringHelper;
using SolveLix.Database.MySQL.Objects;

namespace SolveLix.CodeCruiser.Export.Database.MySQL.Templates {
    using System;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class DomainInitializationScriptTemplate : BaseTransformation<DomainInitializationScriptExport>
    {
        public override string TransformText()
        {
            (string Schema, string TablePrefix) systemNamespace = ((MySQLConnectionSettings)ScriptObject.DatabaseConnectionSettings).GetSystemNamespace();
            this.Write("DELIMITER GO\r\n\r\n/*****************  Update Objects  ******************************/\r\n\r\nDROP TEMPO" +
                    "RARY TABLE IF EXISTS `");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.Schema));
            this.Write("`.`");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.TablePrefix));
            this.Write("object_raw_updates`;\r\nGO\r\n\r\nCREATE TEMPORARY TABLE IF NOT EXISTS `");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.Schema));
            this.Write("`.`");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.TablePrefix));
            this.Write("object_raw_updates` (\r\n  id int(11) NOT NULL,\r\n  parent_id int(11) NOT NULL DEFAULT" +
                    " 0,\r\n  class_id tinyint(3) NOT NULL,\r\n  code_name varchar(256) NOT NULL,\r\n  dis" +
                    "play_name nvarchar(256) NOT NULL,\r\n  description nvarchar(256) DEFAULT NULL,\r\n  " +
                    "guid binary(16) NOT NULL UNIQUE,\r\n  db_object_schema_name nvarchar(128) DEFAULT" +
                    " NULL,\r\n  db_object_name nvarchar(128) DEFAULT NULL,\r\n  db_field_name nvarchar(" +
                    "128) DEFAULT NULL,\r\n  PRIMARY KEY (id)\r\n)\r\nENGINE = MEMORY;\r\nGO\r\n\r\n");

            var generator = new MySQLInsertValuesGenerator();
            generator.Clear();

            this.Write("INSERT INTO `");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.Schema));
            this.Write("`.`");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.TablePrefix));
            this.Write("object_raw_updates`\r\n");
            foreach (var obj in ScriptObject.SysObjects)
            {
                this.Write(" ");
                this.Write(this.ToStringHelper.ToStringWithCulture(generator.NextRow(
                    obj.ObjectId.ToSql(),
                    obj.ParentId.ToSql(),
                    ((int)obj.Type).ToString("D"),
                    obj.CodeName.ToSql(),
                    obj.DisplayName.ToSql(true),
                    obj.Description.ToSql(true),
                    obj.Guid.ToSql(),
                    obj.DbObject.SchemaName.ToSql(),
                    obj.DbObject.ObjectName.ToSql(),
                    obj.DbObject.FieldName.ToSql())));
                this.Write("\r\n");
            }
            this.Write(";\r\nGO\r\n\r\nCALL `");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.Schema));
            this.Write("`.`");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.TablePrefix));
            this.Write("update_sys_objects`();\r\nGO\r\n\r\n/***************** Update Permissions ******************************/\r\n\r\n" +
                    "DROP TEMPORARY TABLE IF EXISTS `");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.Schema));
            this.Write("`.`");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.TablePrefix));
            this.Write("permission_raw_updates`;\r\nGO\r\n\r\nCREATE TEMPORARY TABLE IF NOT EXISTS `");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.Schema));
            this.Write("`.`");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.TablePrefix));
            this.Write("permission_raw_updates` (\r\n  id int(11) NOT NULL,\r\n  type tinyint(3) NOT NULL,\r\n  " +
                    "code_name varchar(256) NOT NULL,\r\n  display_name nvarchar(256) DEFAULT NULL,\r\n  " +
                    "description nvarchar(256) DEFAULT NULL,\r\n  object_id int(11) NOT NULL,\r\n  " +
                    "guid binary(16) NOT NULL UNIQUE,\r\n  PRIMARY KEY (id)\r\n)\r\nENGINE = MEMORY;\r\nGO\r\n\r\n");

            generator.Clear();

            var hasPermissions = ScriptObject.Permissions.Any();
            if (hasPermissions)
            {
                this.Write("INSERT INTO `");
                this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.Schema));
                this.Write("`.`");
                this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.TablePrefix));
                this.Write("permission_raw_updates`\r\n");
            }
            foreach (var perm in ScriptObject.Permissions)
            {
                this.Write(" ");
                this.Write(this.ToStringHelper.ToStringWithCulture(generator.NextRow(
                    perm.Id.ToSql(),
                    ((int)perm.Type).ToString("D"),
                    perm.CodeName.ToSql(),
                    perm.DisplayName.ToSql(true),
                    perm.Description.ToSql(true),
                    perm.ObjectId.ToSql(),
                    perm.Guid.ToSql())));
                this.Write("\r\n");
            }
            this.Write(hasPermissions ? ";\r\nGO\r\n\r\nCALL `" : "CALL `");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.Schema));
            this.Write("`.`");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.TablePrefix));
            this.Write("update_permissions`();\r\nGO\r\n\r\n");

            if (ScriptObject.FileLinksFields.Count > 0)
            {
                this.Write("\r\n/***************** Update Files metadata ******************************/\r\n\r\n");
                foreach (var field in ScriptObject.FileLinksFields)
                {
                    this.Write("UPDATE `");
                    this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.Schema));
                    this.Write("`.`");
                    this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.TablePrefix));
                    this.Write("files` f\r\nSET `field_id` = ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(field.ObjectId));
                    this.Write("\r\nWHERE EXISTS (SELECT * FROM `");
                    this.Write(this.ToStringHelper.ToStringWithCulture(field.DbObject.SchemaName));
                    this.Write("`.`");
                    this.Write(this.ToStringHelper.ToStringWithCulture(field.DbObject.ObjectName));
                    this.Write("` h WHERE f.Id = h.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(field.DbObject.FieldName));
                    this.Write(" LIMIT 1);\r\nGO\r\n\r\n");
                }
            }

            this.Write("\r\n/***************** Add default Admin account ******************************/\r\n\r\nINSERT INTO `");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.Schema));
            this.Write("`.`");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.TablePrefix));
            this.Write("users` (id, account_name, display_name, is_system_user, is_deactivated, password_hash, full_access, is_email_confirmed)\r\n" +
                    "SELECT 1, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptUtils.GetStringConstant(ScriptObject.AdminLogin)));
            this.Write(", N'Administrator', 0, 0, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(HexProcessor.ToHex(ScriptObject.AdminPasswordHash, true)));
            this.Write(", 1, 1 FROM DUAL \r\nWHERE NOT EXISTS (SELECT * FROM `");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.Schema));
            this.Write("`.`");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.TablePrefix));
            this.Write("users` WHERE id = 1 LIMIT 1) \r\nGO\r\n\r\n/***************** Version update ******************************/\r\n\r\n" +
                    "UPDATE `");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.Schema));
            this.Write("`.`");
            this.Write(this.ToStringHelper.ToStringWithCulture(systemNamespace.TablePrefix));
            this.Write("info`\r\nSET domain_version = '");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.DomainVersion.ToString()));
            this.Write("', last_initialization = CURRENT_TIMESTAMP;\r\nGO");
            return this.GenerationEnvironment.ToString();
        }
    }
}
