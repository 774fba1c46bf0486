using System.CodeDom.Compiler;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.WebApiTests.Crud;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.API.Tests
{
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CrudTestTemplate : BaseTransformation<CrudTestExport>
    {
        public override string TransformText()
        {
			var dataProviderClassNames = $"{ScriptObject.WizardName}DataProvider";
			PrintUsings("System.Collections.Generic", 
                "NUnit.Framework", 
                "{0}.WebAPI.Contracts.DataObjects",
                "{0}.WebApi.Tests.APITests.DataProviders");
 Write("namespace ");
            
            
            #line 19 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CrudTestTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            
            #line default
            #line hidden
            this.Write("\r\n{\r\n    [TestFixture]\r\n    public class ");
            
            #line 21 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CrudTestTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            
            #line default
            #line hidden
            this.Write(": CodeBehind.CodeBehind");
            
            #line 21 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CrudTestTemplate.tt"
                                                                  Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            
            #line default
            #line hidden
            this.Write("\r\n    {\r\n        [Test,\r\n         TestCaseSource(typeof(");
            
            #line 23 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CrudTestTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(dataProviderClassNames));
            
            #line default
            #line hidden
            this.Write("), @\"GetValidData\")]\r\n        // nameof(CodeBehindCustomerWizardDataProvider.Ge" +
                    "tValidData))]  //QX: disable C#6 syntax till VS reinstall\r\n        public overri" +
                    "de void ");
            
            #line 25 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CrudTestTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.WizardName));
            
            #line default
            #line hidden
            this.Write("ValidCreateTest(");
            
            #line 25 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CrudTestTemplate.tt"
                                                                        Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.DataObjectName));
            
            #line default
            #line hidden
            this.Write(" obj)\r\n        {\r\n            base.");
            
            #line 27 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CrudTestTemplate.tt"
            Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.WizardName));
            
            #line default
            #line hidden
            this.Write("ValidCreateTest(obj);\r\n        }\r\n\r\n        [Test,\r\n        TestCaseSource(typeof(");
            
            #line 30 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CrudTestTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(dataProviderClassNames));
            
            #line default
            #line hidden
            this.Write("), @\"GetInvalidData\")] // nameof(CodeBehindCustomerWizardDataProvider.GetInvalidData)" +
                    ")] //QX: disable C#6 syntax till VS reinstall\r\n        public override void ");
            
            #line 31 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CrudTestTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.WizardName));
            
            #line default
            #line hidden
            this.Write("InvalidCreateTest(");
            
            #line 31 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CrudTestTemplate.tt"
          Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.DataObjectName));
            
            #line default
            #line hidden
            this.Write(" obj)\r\n        {\r\n//            base.");
            
            #line 33 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CrudTestTemplate.tt"
           Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.WizardName));
            
            #line default
            #line hidden
            this.Write("InvalidCreateTest(obj);\r\n        }        \r\n    }\r\n}\r\n\r\n\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
