/*
 * Writes the body of a required validator. It returns true when value is defined and, if
 * WhitespaceStringRestricted is set, when value is also non-blank after trim(); otherwise it
 * returns false.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Validation.Validators;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Validation.Validators
{
    public class RequiredValidatorTemplate : BaseTransformation<RequiredValidatorExport>
    {
        public override string TransformText()
        {
            this.Write("    if (angular.isDefined(value)");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.WhitespaceStringRestricted ? " && value.trim() !== \'\'" : string.Empty));
            this.Write("){\r\n\t    return true;\r\n    }\r\n\treturn false;");
            return this.GenerationEnvironment.ToString();
        }
    }
}
