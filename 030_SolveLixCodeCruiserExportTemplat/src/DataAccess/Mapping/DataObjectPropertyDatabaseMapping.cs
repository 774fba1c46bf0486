using System;
using System.CodeDom.Compiler;
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.DataAccess.Mapping
{
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class DataObjectPropertyDatabaseMapping : BaseTransformation<IDataObjectPropertyDatabaseMappingExport>
    {
        public override string TransformText()
        {
            if (ScriptObject.IsFileLink())
            {
                Write("        builder.Property(t => t.FileLink_");
                Write(ToStringHelper.ToStringWithCulture(ResolveEntityMemberName(ScriptObject.CodeName)));
                Write(")\r\n               .HasColumnName(\"");
                Write(ToStringHelper.ToStringWithCulture(ScriptObject.ColumnName));
                Write("\")");
                if (ScriptObject.IsRequired)
                {
                    Write("\r\n                .IsRequired()");
                }
                Write(";\r\n\r\n        builder.HasOne(t => t.");
                Write(ToStringHelper.ToStringWithCulture(ResolveEntityMemberName(ScriptObject.CodeName)));
                Write(")\r\n            .WithMany()\r\n            .HasForeignKey(d => d.FileLink_");
                Write(ToStringHelper.ToStringWithCulture(ResolveEntityMemberName(ScriptObject.CodeName)));
                Write(")");
                Write(ToStringHelper.ToStringWithCulture(ScriptObject.IsRequired ? ".IsRequired()" : ""));
                Write(";");
            }
            else
            {
                Write("        builder.Property(t => t.");
                Write(ToStringHelper.ToStringWithCulture(ResolveEntityMemberName(ScriptObject.CodeName)));
                Write(")\r\n            .HasColumnName(\"");
                Write(ToStringHelper.ToStringWithCulture(ScriptObject.ColumnName));
                Write("\")");
                if (ScriptObject.IsRequired)
                {
                    Write("\r\n                .IsRequired()");
                }
                switch (ScriptObject.DatabaseGenerated)
                {
                    case DatabaseGeneratedOption.Identity:
                        Write("\r\n                .UseIdentityColumn()");
                        break;
                    case DatabaseGeneratedOption.Computed:
                        Write("\r\n                .ValueGeneratedOnAddOrUpdate()");
                        break;
                    case DatabaseGeneratedOption.None:
                        break;
                }
                if (ScriptObject.HasPrecision && ScriptObject.DataTypeKey == DataTypeGuids.Decimal)
                {
                    Write("\r\n                .HasPrecision(");
                    Write(ToStringHelper.ToStringWithCulture(ScriptObject.Precision));
                    Write(", ");
                    Write(ToStringHelper.ToStringWithCulture(ScriptObject.Scale));
                    Write(")");
                }
                if (ScriptObject.IsUnicode)
                {
                    Write("\r\n                .IsUnicode()");
                }
                Write(";");
            }
            return GenerationEnvironment.ToString();
        }

        private string ResolveEntityMemberName(string memberCodeName) =>
            string.Equals(memberCodeName, ScriptObject.EntityClassName, StringComparison.Ordinal) ? memberCodeName + "Value" : memberCodeName;
    }
}
