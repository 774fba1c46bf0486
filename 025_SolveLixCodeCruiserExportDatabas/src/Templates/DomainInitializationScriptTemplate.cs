using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Sql;
using System.CodeDom.Compiler;

namespace SolveLix.CodeCruiser.Export.Database.Oracle.Templates
{
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class DomainInitializationScriptTemplate : BaseTransformation<DomainInitializationScriptExport>
    {
        /// <summary>
        /// Create the template output
        /// </summary>

        public override string TransformText()
        {
            this.Write("/*****************  Update Objects  ******************************/\r\nTRUNCATE TABLE \"CCSystem\".\"SysObjectRawUpdates\";\r\n--GO\r\n");
   
            OracleInsertValuesGenerator insertValuesGenerator = new OracleInsertValuesGenerator();
            insertValuesGenerator.Clear(); this.Write("INSERT INTO \"CCSystem\".\"SysObjectRawUpdates\"\r\n");
            foreach (ISysObjectExport item in this.ScriptObject.SysObjects) {
            this.Write(" ");
            this.Write(this.ToStringHelper.ToStringWithCulture( insertValuesGenerator.NextRow(
                                                                item.ObjectId.ToSql(),
                                                                item.ParentId.ToSql(),
                                                                ((int) item.Type).ToString("D"), 
                                                                item.CodeName.ToSql(),
                                                                item.DisplayName.ToSql(true),
                                                                item.Description.ToSql(true),  
                                                                item.Guid.ToSql(),
                                                                item.DbObject.SchemaName.ToSql(),
                                                                item.DbObject.ObjectName.ToSql(),
                                                                item.DbObject.FieldName.ToSql())));
            this.Write("\r\n"); } 
            this.Write(";\r\n--GO\r\n\r\nCALL \"CCSystem\".\"UpdateSysObjects\"();\r\n--GO\r\n\r\n/***************** Update " +
                    "Permissions ******************************/\r\nTRUNCATE TABLE \"CCSystem\".\"PermissionRawUpdates\";" +
                    "\r\n--GO\r\n\r\n"); 
   
    insertValuesGenerator.Clear(); if (this.ScriptObject.Permissions.Count != 0) this.Write("INSERT INTO \"CCSystem\".\"PermissionRawUpdates\"\r\n");
            foreach (Data.Security.PermissionExport item in this.ScriptObject.Permissions) {
            this.Write(" ");
            this.Write(this.ToStringHelper.ToStringWithCulture( insertValuesGenerator.NextRow(
                                                                item.Id.ToSql(),
                                                                ((int) item.Type).ToString("D"), 
                                                                item.CodeName.ToSql(),
                                                                item.DisplayName.ToSql(true),
                                                                item.Description.ToSql(true),  
                                                                item.ObjectId.ToSql(),
                                                                item.Guid.ToSql())));
            this.Write("\r\n"); } 
            if (this.ScriptObject.Permissions.Count != 0) this.Write(";\r\n--GO\r\n\r\n");
            this.Write("CALL \"CCSystem\".\"UpdatePermissions\"();\r\n--GO\r\n\r\n"); if (this.ScriptObject.FileLinksFields.Count != 0) { 
            this.Write("/***************** Update Files metadata ******************************/\r\n\r\n" +
                    ""); 
    foreach (ISysFieldExport file in this.ScriptObject.FileLinksFields) { 
            this.Write("--"); 
            this.Write(this.ToStringHelper.ToStringWithCulture(file.DbObject.SchemaName)); 
            this.Write("."); 
            this.Write(this.ToStringHelper.ToStringWithCulture(file.DbObject.ObjectName)); 
            this.Write("\r\nUPDATE \"CCSystem\".\"Files\" f\r\nSET \"FieldId\" = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(file.ObjectId));
            this.Write("\r\nWHERE EXISTS( SELECT 1 FROM \"");
            this.Write(this.ToStringHelper.ToStringWithCulture(file.DbObject.SchemaName));
            this.Write("\".\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(file.DbObject.ObjectName));
            this.Write("\" h WHERE f.\"Id\" = h.\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(file.DbObject.FieldName));
            this.Write("\");\r\n--GO\r\n\r\n"); } } 
            this.Write("DECLARE\r\n  select_count NUMBER(10);\r\nBEGIN\r\n  --Update Admin account name\r\n " +
                    " SELECT COUNT(*)\r\n  INTO select_count\r\n  FROM \"CCSystem\".\"Users\"\r\n  WHERE \"Id\"" +
                    " = 1 AND \"AccountName\" = N\'admin\';\r\n\r\n  IF (select_count = 0)\r\n  THEN\r\n    --Set" +
                    " admin password = \'cc\'\r\n    UPDATE \"CCSystem\".\"Users\"\r\n    SET \"AccountName\" = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptUtils.GetStringConstant(this.ScriptObject.AdminLogin)));
            this.Write("\r\n    WHERE \"Id\" = 1;\r\n  END IF;\r\nEND;\r\n--GO\r\n\r\n/***************** Version updat" +
                    "e ******************************/\r\nUPDATE \"CCSystem\".\"Info\"\r\nSET \"DomainVersion" +
                    "\" = \'");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.DomainVersion.ToString()));
            this.Write("\', \"LastInitialization\" = sysdate;\r\n--GO");
            return this.GenerationEnvironment.ToString();
        }
    }
}
