using System;
using System.CodeDom.Compiler;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.DataAccess.Mapping
{
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class DataObjectRelationDatabaseMapping : BaseTransformation<IDataObjectRelationDatabaseMappingExport>
    {
        public override string TransformText()
        {
            if (ScriptObject.OneToOne)
            {
                Write("        builder.HasOne(t => t.");
                Write(ToStringHelper.ToStringWithCulture(ResolveChildMemberName(ScriptObject.ToParentField.CodeName)));
                Write(")\r\n            .WithOne(");
                Write(ToStringHelper.ToStringWithCulture(GetParentField()));
                Write(")\r\n            .HasForeignKey(");
                Write(ToStringHelper.ToStringWithCulture(GetChildEntityTypeName()));
                Write(", ");
                Write(ToStringHelper.ToStringWithCulture(GetKeys()));
                Write(")\r\n            .HasPrincipalKey(");
                Write(ToStringHelper.ToStringWithCulture(GetParentEntityTypeName()));
                Write(", ");
                Write(ToStringHelper.ToStringWithCulture(GetParentKeys()));
                Write(")");
            }
            else
            {
                Write("        builder.HasOne(");
                Write(ToStringHelper.ToStringWithCulture(GetParentEntityClrType()));
                Write(", \"");
                Write(ToStringHelper.ToStringWithCulture(ResolveChildMemberName(ScriptObject.ToParentField.CodeName)));
                Write("\")\r\n            .WithMany(");
                Write(ToStringHelper.ToStringWithCulture(GetParentField()));
                Write(")\r\n            .HasForeignKey(");
                Write(ToStringHelper.ToStringWithCulture(GetKeys()));
                Write(")\r\n            .HasPrincipalKey(");
                Write(ToStringHelper.ToStringWithCulture(GetParentKeys()));
                Write(")");
            }
            if (!ScriptObject.IsOptional)
            {
                Write("\r\n            .IsRequired()");
            }
            Write(";\r\n");
            return GenerationEnvironment.ToString();
        }

        private string GetParentField() =>
            ScriptObject.ToChildField == null ? string.Empty : $"\"{ResolveParentMemberName(ScriptObject.ToChildField.CodeName)}\"";

        private string GetKeys() => ScriptObject.KeyFields.Count == 1
            ? $"\"{ResolveChildMemberName(ScriptObject.KeyFields.First().CodeName)}\""
            : string.Join(", ", ScriptObject.KeyFields.Select(f => $"\"{ResolveChildMemberName(f.CodeName)}\""));

        private string GetParentKeys() => ScriptObject.ParentKeyFields.Count == 1
            ? $"\"{ResolveParentMemberName(ScriptObject.ParentKeyFields.First().CodeName)}\""
            : string.Join(", ", ScriptObject.ParentKeyFields.Select(f => $"\"{ResolveParentMemberName(f.CodeName)}\""));

        private string GetChildEntityTypeName() => $"typeof({GetEntityTypeCodeName(ScriptObject.ChildEntityClassName)}).FullName!";

        private string GetParentEntityTypeName() => $"typeof({GetEntityTypeCodeName(ScriptObject.ParentEntityClassName)}).FullName!";

        private string GetParentEntityClrType() => $"typeof({GetEntityTypeCodeName(ScriptObject.ParentEntityClassName)})";

        private string GetEntityTypeCodeName(string className)
        {
            string namespaceEntities = string.Format(((ITransformationExpressionContext)Context).Usings?.Entities ?? "{0}.WebAPI.Contracts.DataObjects",
                Context.NamespacePrefix);
            return $"global::{namespaceEntities}.{className}";
        }

        private string ResolveChildMemberName(string memberCodeName) =>
            string.Equals(memberCodeName, ScriptObject.ChildEntityClassName, StringComparison.Ordinal) ? memberCodeName + "Value" : memberCodeName;

        private string ResolveParentMemberName(string memberCodeName) =>
            string.Equals(memberCodeName, ScriptObject.ParentEntityClassName, StringComparison.Ordinal) ? memberCodeName + "Value" : memberCodeName;
    }
}
