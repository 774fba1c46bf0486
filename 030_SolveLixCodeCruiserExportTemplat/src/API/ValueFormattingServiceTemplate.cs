using System;
using System.CodeDom.Compiler;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Formatting;
using SolveLix.Data.Contracts.Utils;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.API
{
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ValueFormattingServiceTemplate : BaseTransformation<ValueFormattingServiceExport>
    {
        public override string TransformText()
        {
			PrintUsings("System.Collections.Generic", "BusinessFramework.Contracts.Formatting");
Write("namespace ");
            
            
            #line 5 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Formatting\ValueFormattingServiceTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            
            #line default
            #line hidden
            this.Write("\r\n{\r\n    /// <summary>\r\n    /// Value formatting service\r\n    /// </summary>\r\n    pu" +
                    "blic sealed class ");
            
            #line 11 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Formatting\ValueFormattingServiceTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            
            #line default
            #line hidden
            this.Write(" : BaseValueFormattingService\r\n    {\r\n        private readonly ValueFormatting[] _f" +
                    "ormats;\r\n\r\n        /// <summary>\r\n        /// Initializes a new instance of the <s" +
                    "ee cref=\"T:System.Object\"/> class.\r\n        /// </summary>\r\n        public ValueFormat" +
                    "tingService()\r\n        {\r\n            _formats = new[]\r\n            {\r\n");
            
            #line 24 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Formatting\ValueFormattingServiceTemplate.tt"
             foreach (var item in ScriptObject.Formats){
            
            #line default
            #line hidden
            this.Write("                new ValueFormatting {Key = ");
            
            #line 25 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Formatting\ValueFormattingServiceTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(item.Key));
            
            #line default
            #line hidden
            this.Write(", Name = @\"");
            
            #line 25 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Formatting\ValueFormattingServiceTemplate.tt"
                                                                                                                  Write(this.ToStringHelper.ToStringWithCulture(item.Format.Name.ToVerbatium()));
            
            #line default
            #line hidden
            this.Write("\", DisplayName = @\"");
            
            #line 25 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Formatting\ValueFormattingServiceTemplate.tt"
                                                                                                                                                           Write(this.ToStringHelper.ToStringWithCulture(item.Format.DisplayName.ToVerbatium()));
            
            #line default
            #line hidden
            this.Write("\", Format = @\"");
            
            #line 25 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Formatting\ValueFormattingServiceTemplate.tt"
                                                                                                                                                                                           Write(this.ToStringHelper.ToStringWithCulture(item.Format.Format.ToVerbatium()));
            
            #line default
            #line hidden
            this.Write("\"},\r\n");
            
            #line 26 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Formatting\ValueFormattingServiceTemplate.tt"
            } 
            
            #line default
            #line hidden
            this.Write("            };\r\n        }\r\n\r\n        /// <summary>\r\n        ///     Get all value for" +
                    "mats\r\n        /// </summary>\r\n        public override IReadOnlyCollection<ValueFor" +
                    "matting> Formats\r\n        {\r\n            get { return _formats; }\r\n        }\r\n    }" +
                    "\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
