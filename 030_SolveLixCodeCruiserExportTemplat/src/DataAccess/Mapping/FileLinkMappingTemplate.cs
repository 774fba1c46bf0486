using System;
using System.CodeDom.Compiler;
using System.Linq;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Domain.DataAccess;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.DataAccess.Mapping
{
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class FileLinkMappingTemplate : BaseTransformation<FileLinkMappingExport>
    {
        public override string TransformText()
        {
            string HasColumnName(string name) =>
                $".HasColumnName(\"{ScriptObject.SysFile.GetPlainFields().Single(f => f.Name == name).DatabaseMapping.Name}\")";

            PrintUsings(new[] { "Microsoft.EntityFrameworkCore", "Microsoft.EntityFrameworkCore.Metadata.Builders", "BusinessFramework.WebAPI.Contracts.Files" });

            Write("\r\nnamespace ");
            Write(ToStringHelper.ToStringWithCulture(Context.Namespace));
            Write(";\r\n\r\n" +
                  "/// <summary>\r\n" +
                  "///     Database mapping for <see cref=\"FileLink\" /> to table dbo.vCustomerList\r\n" +
                  "/// </summary>\r\n" +
                  "public sealed class FileLinkDatabaseMapping : IEntityTypeConfiguration<FileLink>\r\n" +
                  "{\r\n" +
                  "    public void Configure(EntityTypeBuilder<FileLink> builder)\r\n" +
                  "    {\r\n");

            (string schema, string name) connectionSettings = ScriptObject.DatabaseConnectionSettings.GetSystemNamespace();
            (string schema, string name) fileStorageName = ScriptObject.DatabaseMappingManager.GetMappingNames(connectionSettings.schema, connectionSettings.name + ScriptObject.DatabaseMappingManager.FilesTableName);

            Write("        builder.ToTable(\"");
            Write(ToStringHelper.ToStringWithCulture(fileStorageName.name));
            Write("\", \"");
            Write(ToStringHelper.ToStringWithCulture(fileStorageName.schema));
            Write("\");\r\n\r\n" +
                  "        builder.HasKey(t => t.Id);\r\n\r\n" +
                  "        builder.Property(t => t.Id)\r\n" +
                  "            ");
            Write(ToStringHelper.ToStringWithCulture(HasColumnName("Id")));
            Write("\r\n" +
                  "            .IsRequired()\r\n" +
                  "            .ValueGeneratedOnAdd();\r\n\r\n" +
                  "        builder.Property(t => t.FileName)\r\n" +
                  "            ");
            Write(ToStringHelper.ToStringWithCulture(HasColumnName("FileName")));
            Write("\r\n" +
                  "            .IsRequired()\r\n" +
                  "            .IsUnicode();\r\n\r\n" +
                  "        builder.Property(t => t.Length)\r\n" +
                  "            ");
            Write(ToStringHelper.ToStringWithCulture(HasColumnName("Length")));
            Write("\r\n" +
                  "            .IsRequired();\r\n\r\n");

            if (ScriptObject.DatabaseMappingManager.ResolveCompatibleType(typeof(DateTimeOffset)) == typeof(DateTime))
            {
                Write("        builder.Ignore(t => t.CreateDate);\r\n\r\n" +
                      "        builder.Property(t => t.CreateDateNoOffset)\r\n" +
                      "                ");
                Write(ToStringHelper.ToStringWithCulture(HasColumnName("CreateDate")));
                Write("\r\n" +
                      "                .IsRequired()\r\n" +
                      "                .ValueGeneratedOnAdd();\r\n");
            }
            else
            {
                Write("        builder.Property(t => t.CreateDate)\r\n" +
                      "                ");
                Write(ToStringHelper.ToStringWithCulture(HasColumnName("CreateDate")));
                Write("\r\n" +
                      "                .IsRequired()\r\n" +
                      "                .ValueGeneratedOnAdd();\r\n\r\n" +
                      "        builder.Ignore(t => t.CreateDateNoOffset);\r\n");
            }

            Write("\r\n" +
                  "        builder.Property(t => t.SysUserId)\r\n" +
                  "                ");
            Write(ToStringHelper.ToStringWithCulture(HasColumnName("SysUserId")));
            Write("\r\n" +
                  "                .IsRequired();\r\n\r\n" +
                  "        builder.Property(t => t.StorageName)\r\n" +
                  "                ");
            Write(ToStringHelper.ToStringWithCulture(HasColumnName("StorageName")));
            Write("\r\n" +
                  "                .IsRequired();\r\n\r\n" +
                  "        builder.Property(t => t.StorageLink)\r\n" +
                  "                ");
            Write(ToStringHelper.ToStringWithCulture(HasColumnName("StorageLink")));
            Write("\r\n" +
                  "                .IsRequired()\r\n" +
                  "                .IsUnicode();\r\n\r\n" +
                  "        builder.Property(t => t.FieldId)\r\n" +
                  "                ");
            Write(ToStringHelper.ToStringWithCulture(HasColumnName("FieldId")));
            Write("\r\n" +
                  "                .IsRequired();\r\n\r\n" +
                  "        builder.Ignore(t => t.UploadLink);\r\n" +
                  "    }\r\n" +
                  "}");
            return GenerationEnvironment.ToString();
        }
    }
}
