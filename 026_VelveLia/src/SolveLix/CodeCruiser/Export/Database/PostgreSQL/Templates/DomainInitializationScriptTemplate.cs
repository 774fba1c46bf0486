using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Security;
using SolveLix.CodeCruiser.Export.Data.Sql;
using SolveLix.Database.PostgreSQL.Objects;
using HexProcessor = SolveLix.Data.Contracts.Utils.StringHelper.HexProcessor;

namespace SolveLix.CodeCruiser.Export.Database.PostgreSQL.Templates
{
    /// <summary>
    /// Generates the PostgreSQL domain initialization script
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class DomainInitializationScriptTemplate : BaseTransformation<DomainInitializationScriptExport>
    {
        public override string TransformText()
        {
            var ns = ((PostgreSQLConnectionSettings)this.ScriptObject.DatabaseConnectionSettings).GetSystemNamespace();
            var prefix = this.ToStringHelper.ToStringWithCulture(ns.Item1) + "." + this.ToStringHelper.ToStringWithCulture(ns.Item2);

            /*****************  Update Objects  ******************************/
            this.Write("/*****************  Update Objects  ******************************/\r\n\r\n");
            this.Write($"TRUNCATE TABLE {prefix}object_raw_updates;\r\n--GO\r\n\r\n");

            var generator = new PostgreSQLInsertValuesGenerator();
            generator.Clear();
            this.Write($"INSERT INTO {prefix}object_raw_updates\r\nOVERRIDING SYSTEM VALUE\r\nVALUES\r\n");
            foreach (ISysObjectExport obj in this.ScriptObject.SysObjects)
            {
                var row = generator.NextRow(
                    obj.ObjectId.ToSql(),
                    obj.ParentId.ToSql(),
                    ((int)obj.Type).ToString("D"),
                    obj.CodeName.ToSql(),
                    obj.DisplayName.ToSql(unicode: true),
                    obj.Description.ToSql(unicode: true),
                    obj.Guid.ToSql(),
                    obj.DbObject.SchemaName.ToSql(),
                    obj.DbObject.ObjectName.ToSql(),
                    obj.DbObject.FieldName.ToSql());
                this.Write($" {this.ToStringHelper.ToStringWithCulture(row)}\r\n");
            }
            this.Write($";\r\n--GO\r\n\r\nSELECT {prefix}update_sys_objects();\r\n--GO\r\n\r\n");
            this.Write($"TRUNCATE TABLE {prefix}object_raw_updates;\r\n--GO\r\n\r\n");

            /***************** Update Permissions ******************************/
            this.Write("/***************** Update Permissions ******************************/\r\n\r\n");
            this.Write($"TRUNCATE TABLE {prefix}permission_raw_updates;\r\n--GO\r\n\r\n");

            generator.Clear();
            // With no permissions the INSERT is left out, as an empty VALUES list does not parse.
            var hasPermissions = this.ScriptObject.Permissions.Count != 0;
            if (hasPermissions)
            {
                this.Write($"INSERT INTO {prefix}permission_raw_updates\r\nOVERRIDING SYSTEM VALUE\r\nVALUES\r\n");
            }
            foreach (PermissionExport perm in this.ScriptObject.Permissions)
            {
                var row = generator.NextRow(
                    perm.Id.ToSql(),
                    ((int)perm.Type).ToString("D"),
                    perm.CodeName.ToSql(),
                    perm.DisplayName.ToSql(unicode: true),
                    perm.Description.ToSql(unicode: true),
                    perm.ObjectId.ToSql(),
                    perm.Guid.ToSql());
                this.Write($" {this.ToStringHelper.ToStringWithCulture(row)}\r\n");
            }
            this.Write(hasPermissions ? ";\r\n--GO\r\n\r\n" : string.Empty);
            this.Write($"SELECT {prefix}update_permissions();\r\n--GO\r\n\r\n");
            this.Write($"TRUNCATE TABLE {prefix}permission_raw_updates;\r\n--GO\r\n\r\n");

            if (this.ScriptObject.FileLinksFields.Count != 0)
            {
                /***************** Update Files metadata ******************************/
                this.Write("\r\n/***************** Update Files metadata ******************************/\r\n\r\n");
                foreach (ISysObjectExport field in this.ScriptObject.FileLinksFields)
                {
                    var schemaName = this.ToStringHelper.ToStringWithCulture(field.DbObject.SchemaName);
                    var objectName = this.ToStringHelper.ToStringWithCulture(field.DbObject.ObjectName);
                    var fieldName = this.ToStringHelper.ToStringWithCulture(field.DbObject.FieldName);
                    var fieldId = this.ToStringHelper.ToStringWithCulture(field.ObjectId);
                    var regclassName = (schemaName + "." + objectName).ToSql();

                    this.Write($"DO $cc$\r\nBEGIN\r\n  IF to_regclass({regclassName}) IS NOT NULL THEN\r\n");
                    this.Write($"    UPDATE {prefix}files f\r\n    SET field_id = {fieldId}\r\n");
                    this.Write($"    WHERE EXISTS (SELECT * FROM {schemaName}.{objectName} i WHERE f.id = i.{fieldName});\r\n");
                    this.Write("  END IF;\r\nEND;\r\n$cc$;\r\n--GO\r\n\r\n");
                }
            }

            /***************** Add default Admin account ******************************/
            this.Write("\r\n/***************** Add default Admin account ******************************/\r\n\r\n");
            var adminLogin = this.ToStringHelper.ToStringWithCulture(ScriptUtils.GetStringConstant(this.ScriptObject.AdminLogin, true));
            var passwordHash = this.ToStringHelper.ToStringWithCulture(HexProcessor.ToHex(this.ScriptObject.AdminPasswordHash, false));
            this.Write($"INSERT INTO {prefix}users (id, account_name, display_name, is_system_user, is_deactivated, password_hash, full_access, is_email_confirmed, is_anonymous, create_date)\r\nOVERRIDING SYSTEM VALUE\r\n");
            this.Write($"SELECT 1, {adminLogin}, N'Administrator', FALSE, FALSE, '\\x{passwordHash}', TRUE, TRUE, FALSE, CURRENT_TIMESTAMP\r\n");
            this.Write($"WHERE NOT EXISTS (SELECT * FROM {prefix}users WHERE id = 1);\r\n--GO\r\n\r\n");

            foreach (var table in new[] { "users", "roles", "user_roles" })
            {
                this.Write($"SELECT setval(\r\n  pg_get_serial_sequence('{prefix}{table}', 'id'),\r\n");
                this.Write($"  (SELECT GREATEST(COALESCE(MAX(id), 1), 1) FROM {prefix}{table} WHERE id > 0)\r\n);\r\n");
            }
            this.Write("--GO\r\n\r\n");

            /***************** Version update ******************************/
            this.Write("/***************** Version update ******************************/\r\n\r\n");
            var domainVersion = this.ToStringHelper.ToStringWithCulture(this.ScriptObject.DomainVersion.ToString());
            this.Write($"UPDATE {prefix}info\r\nSET domain_version = '{domainVersion}', last_initialization = CURRENT_TIMESTAMP WHERE 1 = 1;\r\n--GO\r\n");
            this.Write($"DELETE FROM {prefix}objects WHERE id < 0;");

            return this.GenerationEnvironment.ToString();
        }
    }
}
