/*
 * Writes the body of an asynchronous uniqueness validator, which sends an OData $count request on
 * the entity filtered by Field eq value. It resolves the enclosing defer when the server answers
 * 200 with a count of 0. GetValue chooses how value is formatted in the filter, based on the
 * field's data type.
 */
using System;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Validation.Validators;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Validation.Validators
{
    public class UniqueValidatorTemplate : BaseTransformation<UniqueValidatorExport>
    {
        public override string TransformText()
        {
            this.Write("    this.httpService.getOdata(\'");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.EntityName));
            this.Write("/$count/?$filter=");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Field.CodeName));
            // The emitted JavaScript string literal closes after eq+ and is concatenated with the
            // formatted value. For example: 'Customer/$count/?$filter=Email+eq+' +
            // this.odataService.toString(value).
            this.Write("+eq+\' + ");
            this.Write(this.ToStringHelper.ToStringWithCulture(GetValue()));
            this.Write(")\r\n         .then(function(result) {\r\n             if (result.status === 200 &&" +
                    " result.data == 0) {\r\n                 defer.resolve();\r\n             }\r\n     " +
                    "        defer.reject();\r\n         });");
            return this.GenerationEnvironment.ToString();
        }
        
        /// <summary>
        /// String fields go through odataService.toString, and DateTime or DateTimeOffset fields go
        /// through odataService.toDateTime. Every other type, such as a number, is concatenated as
        /// the raw value.
        /// </summary>
        private string GetValue()
        {
            if (ScriptObject.Field.DataTypeKey == DataTypeGuids.String)
            {
                return "this.odataService.toString(value)";
            }
            if (ScriptObject.Field.DataTypeKey == DataTypeGuids.DateTime || ScriptObject.Field.DataTypeKey == DataTypeGuids.DateTimeOffset)
            {
                return "this.odataService.toDateTime(value)";
            }
            return "value";
        }
    }
}
