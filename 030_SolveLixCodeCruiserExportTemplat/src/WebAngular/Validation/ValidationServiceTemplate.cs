/*
 * Generates an AngularJS validation service class that has $q, odataService and httpService
 * injected, with one method per validator taking (value, model). Each method may start with a
 * guard on the validator's condition, followed by the validator-specific body from
 * Context.Transform for the same platform. For async validators, the method is wrapped around a $q
 * deferred whose promise it returns. The validator body templates rely on this shape, since they
 * refer to value, defer and this.httpService.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Validation;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Validation
{
    public class ValidationServiceTemplate : BaseTransformation<ValidationServiceExport>
    {
        public override string TransformText()
        {
            this.Write("export default class  ");
            this.Write(this.ToStringHelper.ToStringWithCulture(WebClientNameHandler.Instance.ClassName(this.ScriptObject.Name)));
            this.Write("{\r\n\tconstructor($q, odataService, httpService){\r\n\t\t\"ngInject\";\r\n\t\tOb" +
                    "ject.assign(this, {$q, odataService, httpService});\r\n\t}\r\n\r\n");
            foreach (var v in ScriptObject.Validators)
            {
                this.Write("\t");
                this.Write(this.ToStringHelper.ToStringWithCulture(v.Name));
                this.Write(" (value, model) {\r\n");

                // Async validators declare defer first so both the guard and the body can settle
                // it. When the condition does not hold, the promise resolves at once and the value
                // passes.
                if (v.IsAsync == true)
                {
                    this.Write("        const defer = this.$q.defer();\r\n");
                    if (v.HasCondition)
                    {
                        this.Write("        if (!(");
                        this.Write(this.ToStringHelper.ToStringWithCulture(v.Condition));
                        this.Write(")) {\r\n            defer.resolve();\r\n\t\t\treturn defer.promise;\r\n        }\r\n");
                    }
                }
                else if (v.HasCondition)
                {
                    // A sync validator skips its check and reports valid by returning true when
                    // its condition does not hold.
                    this.Write("        if (!(");
                    this.Write(this.ToStringHelper.ToStringWithCulture(v.Condition));
                    this.Write(")) {\r\n\t\t\treturn true;\r\n        }\r\n");
                }
                // The body comes from the template matching this validator's export type. The
                // regex and required bodies return a boolean, while the unique body settles defer.
                this.WriteLine(this.Context.Transform(v, Platform));
                if (v.IsAsync == true)
                {
                    // The promise is returned after the body, so the caller receives it before the
                    // body's request settles it.
                    this.Write("        return defer.promise;\r\n");
                }

                this.Write("    }\r\n\r\n");
            }
            this.Write("\r\n}\r\n");                
            return this.GenerationEnvironment.ToString();
        }
    }
}
