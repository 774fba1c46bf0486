/*
 * Writes the body of a regular-expression validator, which returns the result of a regex literal
 * built from Pattern and tested against value. The i flag is added only when CaseInsensitive is
 * set. For example, pattern ^\d+$ case-insensitive gives return /^\d+$/i.test(value);
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Validation.Validators;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Validation.Validators
{
    public class RegExValidatorTemplate : BaseTransformation<RegExValidatorExport>
    {
        public override string TransformText()
        {
            this.Write("    return /");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Pattern));
            this.Write("/");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.CaseInsensitive ? "i" : string.Empty));
            this.Write(".test(value);");
            return this.GenerationEnvironment.ToString();
        }
    }
}
