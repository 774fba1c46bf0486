/*
 * Emits a JSON document whose "screens" object maps each screen's Name to an object holding its
 * DisplayName. Text goes into the inherited generation buffer, and the whole buffer is returned.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.WebAngular.Tests;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Tests
{
    public class ScreenTestsMetadataTemplate : BaseTransformation<ScreenTestsMetadataExport>
    {
        public override string TransformText()
        {
            this.Write("{\r\n    \"screens\" : {\r\n");

            bool first = true;
            foreach (var scr in ScriptObject.Screens)
            {
                this.Write("        ");
                // The first entry gets no separator and each later one is prefixed with ", ", so
                // entries stay comma-separated. For example, screens A then B give "A" : {...}
                // followed by , "B" : {...}.
                this.Write(this.ToStringHelper.ToStringWithCulture(first ? string.Empty : ", "));
                this.Write(" \"");
                this.Write(this.ToStringHelper.ToStringWithCulture(scr.Name));
                this.Write("\" : { \r\n            \"displayName\": \"");
                this.Write(this.ToStringHelper.ToStringWithCulture(scr.DisplayName));
                this.Write("\"\r\n            }\r\n");
                first = false;
            }
            this.Write("        \r\n    }\r\n}\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
