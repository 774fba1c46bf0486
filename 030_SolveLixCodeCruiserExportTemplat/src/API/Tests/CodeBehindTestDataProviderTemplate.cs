using System.CodeDom.Compiler;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.WebApiTests.TestDataProvider;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.API.Tests
{
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CodeBehindTestDataProviderTemplate : BaseTransformation<CodeBehindExport<TestDataProviderExport>>
    {
        public override string TransformText()
        {
            var keyType = ScriptObject.Data.GetKeyType(((ITransformationExpressionContext)Context).TypesManager);
			PrintUsings("System", "System.Collections.Generic", "System.Linq", "System.Net", "System.Reflection", 
				"BusinessFramework.Contracts.Actions", 
                "{0}.WebAPI.Tests.APITests.Base", 
                "{0}.WebAPI.Tests.APITests.Helpers",
                "NUnit.Framework",
                ((ITransformationExpressionContext)Context).Usings.Entities,     
                ((ITransformationExpressionContext)Context).Usings.EntityKeys);
Write("\r\nnamespace ");
            
            
            #line 25 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            
            #line default
            #line hidden
            this.Write("\r\n{\r\n    public class ");
            
            #line 27 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            
            #line default
            #line hidden
            this.Write(": BaseDataProvider<");
            
            #line 27 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
                                                         Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.DataObjectName));
            
            #line default
            #line hidden
            this.Write(", ");
            
            #line 27 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
                                                                                          Write(this.ToStringHelper.ToStringWithCulture(keyType));
            
            #line default
            #line hidden
            this.Write(">\r\n    {\r\n        public virtual int ValidDataQuantity()\r\n        {\r\n           " +
                    " return 1;\r\n        }\r\n\r\n        public virtual int InvalidDataQuantity()\r\n   " +
                    "     {\r\n            return 1;\r\n        }\r\n\r\n        public ");
            
            #line 40 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.DataObjectName));
            
            #line default
            #line hidden
            this.Write(" GetEntityObject(int num)\r\n        {\r\n            var obj = new ");
            
            #line 42 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.DataObjectName));
            
            #line default
            #line hidden
            this.Write("();\r\n            FillValidData(num, obj);\r\n            return obj;\r\n        }\r\n\r\n " +
                    "       public virtual void FillValidData(int num, ");
            
            #line 47 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.DataObjectName));
            
            #line default
            #line hidden
            this.Write(" obj)\r\n        {\r\n            if (num == 1)\r\n            {\r\n");
            
            #line 50 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
            foreach (var field in ScriptObject.Data.Fields){
					if (!(field is PlainDataObjectProperty property) || property.DatabaseMapping.Identity == false)
					{
            
            #line default
            #line hidden
            this.Write("                \r\n                    ");
            
            #line 54 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.GetFieldInitialization(field, ((ITransformationExpressionContext)Context).TypesManager)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 55 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
				    }
         }
            
            #line default
            #line hidden
            this.Write("            }            \r\n        }\r\n\r\n        public virtual void FillInvalidD" +
                    "ata(int num, ");
            
            #line 60 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.DataObjectName));
            
            #line default
            #line hidden
            this.Write(" obj)\r\n        {\r\n            if (num == 1)\r\n            {\r\n");
            
            #line 63 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
            foreach (var field in ScriptObject.Data.Fields){
					if (!(field is PlainDataObjectProperty property) || property.DatabaseMapping.Identity == false)
					{
            
            #line default
            #line hidden
            this.Write("                \r\n                ");
            
            #line 67 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.GetFieldInitialization(field, ((ITransformationExpressionContext)Context).TypesManager)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 68 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
				    }
         }
            
            #line default
            #line hidden
            this.Write("            }            \r\n        }\r\n\r\n        public override IEnumerable<");
            
            #line 73 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.DataObjectName));
            
            #line default
            #line hidden
            this.Write("> ValidData()\r\n        {            \r\n            for (int i = 1; i <= ValidDataQua" +
                    "ntity(); i++)\r\n            {\r\n                yield return GetEntityObject(i);\r\n   " +
                    "         }\r\n        }\r\n\r\n        public override IEnumerable<");
            
            #line 81 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.DataObjectName));
            
            #line default
            #line hidden
            this.Write("> InvalidData()\r\n        {\r\n            for (int i = 1; i <= InvalidDataQuantit" +
                    "y(); i++)\r\n            {\r\n                var obj = new ");
            Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.DataObjectName));
            this.Write("();\r\n                FillInvalidData(i, obj);\r\n                yield return obj;\r\n    " +
                    "        }\r\n        }\r\n\r\n        public static IEnumerable<");
            
            #line 89 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.DataObjectName));
            
            #line default
            #line hidden
            this.Write("> GetValidData()\r\n        {\r\n            var obj = new ");
            
            #line 91 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.WizardName));
            
            #line default
            #line hidden
            this.Write("DataProvider();\r\n            var data = obj.ValidData();\r\n            return dat" +
                    "a;\r\n        }\r\n\r\n        public static IEnumerable<");
            
            #line 96 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.DataObjectName));
            
            #line default
            #line hidden
            this.Write("> GetInvalidData()\r\n        {\r\n            var obj = new  ");
            
            #line 98 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindTestDataProviderTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.WizardName));
            
            #line default
            #line hidden
            this.Write("DataProvider();\r\n            var data = obj.InvalidData();\r\n            return da" +
                    "ta;\r\n        }\r\n    }\r\n}\r\n\r\n\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
