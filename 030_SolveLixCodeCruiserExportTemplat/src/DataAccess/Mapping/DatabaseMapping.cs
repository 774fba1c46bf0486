using System.CodeDom.Compiler;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.DataAccess.Mapping
{
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class DatabaseMapping : BaseTransformation<IDataObjectDatabaseMappingExport>
    {
        public override string TransformText()
        {
            PrintUsings(new[] { "Microsoft.EntityFrameworkCore", "Microsoft.EntityFrameworkCore.Metadata.Builders" });

            string entityClassName = ScriptObject.EntityClassName ?? "object";
            string entitiesNamespace = string.Format(((ITransformationExpressionContext)Context).Usings?.Entities ?? "{0}.WebAPI.Contracts.DataObjects",
                Context.NamespacePrefix);
            string entityClrTypeName = entityClassName == "object" ? entityClassName : $"global::{entitiesNamespace}.{entityClassName}";

            Write("\r\nnamespace ");
            Write(ToStringHelper.ToStringWithCulture(Context.Namespace));
            Write(";\r\n\r\n/// <summary>\r\n/// Database mapping for <see cref=\"");
            Write(ToStringHelper.ToStringWithCulture(entityClassName));
            Write("\"/> to table ");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.SchemaName));
            Write(".");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.TableName));
            Write("\r\n/// </summary>\r\ninternal sealed class ");
            Write(ToStringHelper.ToStringWithCulture(Context.ClassName));
            Write(" : CodeBehind.CodeBehind");
            Write(ToStringHelper.ToStringWithCulture(Context.ClassName));
            Write("\r\n{\r\n    protected override void ConfigureCustom(EntityTypeBuilder<");
            Write(ToStringHelper.ToStringWithCulture(entityClrTypeName));
            Write("> builder)\r\n    {\r\n    }\r\n}\r\n");
            return GenerationEnvironment.ToString();
        }
    }
}
