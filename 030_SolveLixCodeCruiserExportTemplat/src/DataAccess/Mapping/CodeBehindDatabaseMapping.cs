using System;
using System.CodeDom.Compiler;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.DataAccess.Mapping
{
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CodeBehindDatabaseMapping : BaseTransformation<CodeBehindExport<IDataObjectDatabaseMappingExport>>
    {
        public override string TransformText()
        {
            PrintUsings(new[] { "Microsoft.EntityFrameworkCore", "Microsoft.EntityFrameworkCore.Metadata.Builders" });

            IDataObjectDatabaseMappingExport script = ((BaseCodeBehindExport<IDataObjectDatabaseMappingExport>)ScriptObject)?.Data;
            if (script == null)
            {
                throw new InvalidOperationException("CodeBehindDatabaseMapping has no script object.");
            }

            string entityClassName = script.EntityClassName ?? "object";
            string entitiesNamespace = string.Format(((ITransformationExpressionContext)Context).Usings?.Entities ?? "{0}.WebAPI.Contracts.DataObjects",
                Context.NamespacePrefix);
            string entityClrTypeName = entityClassName == "object" ? entityClassName : $"global::{entitiesNamespace}.{entityClassName}";
            IEntityField[] keyFields = script.PKProperties?.Where(p => p != null).ToArray() ?? Array.Empty<IEntityField>();

            string ResolveEntityMemberName(string memberCodeName) =>
                string.Equals(memberCodeName, entityClassName, StringComparison.Ordinal) ? memberCodeName + "Value" : memberCodeName;

            Write("\r\nnamespace ");
            Write(ToStringHelper.ToStringWithCulture(Context.Namespace));
            Write(";\r\n\r\n/// <summary>\r\n/// Database mapping for <see cref=\"");
            Write(ToStringHelper.ToStringWithCulture(entityClassName));
            Write("\"/> to table ");
            Write(ToStringHelper.ToStringWithCulture(script.SchemaName));
            Write(".");
            Write(ToStringHelper.ToStringWithCulture(script.TableName));
            Write("\r\n/// </summary>\r\ninternal abstract class ");
            Write(ToStringHelper.ToStringWithCulture(Context.ClassName));
            Write(" : IEntityTypeConfiguration<");
            Write(ToStringHelper.ToStringWithCulture(entityClrTypeName));
            Write(">\r\n{\r\n    public void Configure(EntityTypeBuilder<");
            Write(ToStringHelper.ToStringWithCulture(entityClrTypeName));
            Write("> builder)\r\n    {\r\n");

            if (script.SchemaName == null)
            {
                Write("        builder.ToTable(\"");
                Write(ToStringHelper.ToStringWithCulture(script.TableMappingName));
                Write("\");\r\n");
            }
            else
            {
                Write("        builder.ToTable(\"");
                Write(ToStringHelper.ToStringWithCulture(script.TableMappingName));
                Write("\", \"");
                Write(ToStringHelper.ToStringWithCulture(script.SchemaName));
                Write("\");\r\n");
            }

            if (keyFields.Length == 0)
            {
                Write("        builder.HasNoKey();\r\n\r\n");
            }
            else if (keyFields.Length == 1)
            {
                Write("        builder.HasKey(t => t.");
                Write(ToStringHelper.ToStringWithCulture(ResolveEntityMemberName(keyFields[0].CodeName)));
                Write(");\r\n\r\n");
            }
            else
            {
                Write("        builder.HasKey(t => new{");
                Write(ToStringHelper.ToStringWithCulture(string.Join(", ", keyFields.Select(f => "t." + ResolveEntityMemberName(f.CodeName)))));
                Write("});\r\n\r\n");
            }

            foreach (var p in script.Properties)
            {
                WriteLine(Context.Transform(p, Platform));
            }

            var relations = script.GetRelations(((ITransformationExpressionContext)Context).TypesManager.Manager)
                .Where(r => r.ToParentField != null)
                .ToArray();

            if (relations.Length > 0)
            {
                Write("\r\n\r\n");
                foreach (var r in relations)
                {
                    WriteLine(Context.Transform(r, Platform));
                }
            }

            foreach (var p in script.IgnoredProperties)
            {
                Write("        builder.Ignore(t => t.");
                Write(ToStringHelper.ToStringWithCulture(ResolveEntityMemberName(p.CodeName)));
                Write(");\r\n");
            }

            Write("        ConfigureCustom(builder);\r\n    }\r\n\r\n    protected virtual void ConfigureCustom(EntityTypeBuilder<");
            Write(ToStringHelper.ToStringWithCulture(entityClrTypeName));
            Write("> builder)\r\n    {\r\n    }\r\n}");
            return GenerationEnvironment.ToString();
        }
    }
}
