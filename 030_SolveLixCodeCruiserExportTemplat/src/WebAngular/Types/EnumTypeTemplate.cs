/*
 * Generates a JavaScript default-export class for an enum-like type. It starts with a doc comment
 * taken from the description, then adds one getter per value that returns that value as a literal.
 * The class name comes from WebClientNameHandler.ClassName, and each literal comes from GetValue.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.WebAngular.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Types
{
    public class EnumTypeTemplate : BaseTransformation<EnumTypeExport>
    {
        public override string TransformText()
        {
            this.Write("/**\r\n*     ");
            // A null description is replaced by an empty string, so the doc comment block is still
            // written with an empty text line.
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.Description ?? string.Empty));
            this.Write("\r\n*/\r\nexport default class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(WebClientNameHandler.Instance.ClassName(this.ScriptObject.Name)));
            this.Write(" {\r\n");
            
            // Getters follow the order of Data.Values and are named by each value's CodeName, so
            // the generated property names are the code names as they stand.
            foreach (var v in ScriptObject.Data.Values)
            {
                this.Write("    get ");
                this.Write(this.ToStringHelper.ToStringWithCulture(v.CodeName));
                this.Write(" () {\r\n");

                if (!ScriptObject.Data.IsConstantCollection(TypesManager.Manager))
                {
                    this.Write("        return ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetValue(v.Value)));
                    this.Write(";\r\n");
                }
                else
                {
                    this.Write("        return ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetValue(v.Value)));
                    this.Write(";\r\n");
                }
                
                this.Write("     \r\n    }\r\n");
            }
            this.Write("    \r\n}\r\n");
            return this.GenerationEnvironment.ToString();
        }

        /// <summary>
        /// Turns a constant into literal text by its data type's Guid. String-typed values are
        /// wrapped in double quotes, so Red becomes "Red". Any other type is written through
        /// ToString, so 3 becomes 3.
        /// </summary>
        private string GetValue(ConstantInputValue value)
        {
            if (value.DataType.Guid == DataTypeGuids.String)
            {
                return $"\"{value.Value}\"";
            }
            else
            {
                return value.Value.ToString();
            }
        }
    }
}
