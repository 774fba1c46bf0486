using System;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Contracts
{
    using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
    using SolveLix.CodeCruiser.Data.Types;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.Types;
    using SolveLix.DatatypeSystem.Contracts;

    using EnumTypeValue = SolveLix.CodeCruiser.Data.Types.EnumTypeValue;

    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class EnumTypeTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.Types.EnumTypeExport>
    {
        public override string TransformText()
        {
            PrintUsings();

            Write("\r\nnamespace ");
            Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            Write(";\r\n\r\n/// <summary>\r\n///     ");
            Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.Description ?? string.Empty));
            Write("\r\n/// </summary>\r\n");
            var dataTypeCode = Context.TypesManager.GetTypeCodeName(ScriptObject.Data.BaseDataTypeKey);
            string valuePrefix;
            string endLine;
            if (!ScriptObject.Data.IsConstantCollection(TypesManager.Manager))
            {
                valuePrefix = string.Empty;
                endLine = ",";
                this.Write("public enum ");
                this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
                this.Write(" : ");
                this.Write(this.ToStringHelper.ToStringWithCulture(dataTypeCode));
                this.Write("\r\n");
            }
            else
            {
                valuePrefix = "public const " + dataTypeCode + " ";
                endLine = ";";
                this.Write("public static class ");
                this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
                this.Write("\r\n");
            }
           
            Write("{\r\n");
            
            foreach (EnumTypeValue value in ScriptObject.Data.Values)
            {
                Write("    /// <summary>\r\n    ///     ");
                Write(this.ToStringHelper.ToStringWithCulture(value.Description ?? string.Empty));
                Write("\r\n    /// </summary>\r\n    ");
                Write(valuePrefix);
                Write(this.ToStringHelper.ToStringWithCulture(value.CodeName));
                Write(" = ");
                Write(this.ToStringHelper.ToStringWithCulture(GetValue(value.Value)));
                Write(endLine);
                Write("\r\n");
            }
            
            Write("  \r\n}\r\n");
            return this.GenerationEnvironment.ToString();
        }

        private static string GetValue(ConstantInputValue value)
        {
            string val;
            if (value.DataType.Guid == DataTypeGuids.String)
            {
                // ReSharper disable once RedundantStringFormatCall
                val = string.Format("\"{0}\"",value.Value);
            }
            else
            {
                val = value.Value?.ToString();
            }

            return val ?? string.Empty;
        }
    }
}
