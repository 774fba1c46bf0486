/*
 * Generates an AngularJS injectable class whose constructor takes every name in ScriptObject.Enums
 * as a parameter. Object.assign then copies them onto the instance.
 */
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.WebAngular.Types;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Types
{
    public class EnumsService : BaseTransformation<EnumsServiceExport>
    {
        public override string TransformText()
        {
            // Sorting keeps the parameter order stable between runs. One joined string serves both
            // the parameter list and the Object.assign shorthand, so each parameter becomes a
            // same-named property. For example, {B, A} gives "A, B".
            var customDeps = string.Join(", ", ScriptObject.Enums.OrderBy(v => v));
            
            this.Write("export default class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(WebClientNameHandler.Instance.ClassName(this.ScriptObject.Name)));
            this.Write(" {\r\n\tconstructor(\r\n\t\t//--  custom dependencies\r\n\t\t//-- /custom dependencies" +
                    "\r\n\t\t");
            this.Write(this.ToStringHelper.ToStringWithCulture(customDeps));
            // The "ngInject" prologue marks the constructor for AngularJS dependency annotation.
            this.Write("){\r\n\t\t\"ngInject\";\r\n\t\tObject.assign(this, {");
            this.Write(this.ToStringHelper.ToStringWithCulture(customDeps));
            this.Write("});\r\n\t}\r\n}\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
