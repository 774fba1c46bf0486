using System;
using System.CodeDom.Compiler;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.WebApiTests.Crud;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.API.Tests
{
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CodeBehindCrudTestTemplate : BaseTransformation<CodeBehindExport<CrudTestExport>>
    {
        public override string TransformText()
        {
			var keyType = ScriptObject.Data.GetKeyType(((ITransformationExpressionContext)Context).TypesManager);
			PrintUsings("System", "System.Collections.Generic", "System.Linq", "System.Net", "System.Reflection",
				"BusinessFramework.Contracts.Actions", 
                "{0}.WebAPI.Tests.APITests.Base",
                "NUnit.Framework",
                ((ITransformationExpressionContext)Context).Usings.Entities,
                ((ITransformationExpressionContext)Context).Usings.EntityKeys);
Write("\r\nnamespace ");
            
            
            #line 16 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            
            #line default
            #line hidden
            this.Write("\r\n{\r\n    public class ");
            
            #line 18 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            
            #line default
            #line hidden
            this.Write(": BaseTest<");
            
            #line 18 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
                                                                  Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.DataObjectName));
            
            #line default
            #line hidden
            this.Write(", ");
            
            #line 18 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
                                                                                                   Write(this.ToStringHelper.ToStringWithCulture(keyType));
            
            #line default
            #line hidden
            this.Write(">\r\n    {\r\n        public virtual void ");
            
            #line 20 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
                                       Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.WizardName));
            
            #line default
            #line hidden
            this.Write("ValidCreateTest(");
            
            #line 20 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
                                                                                                     Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.DataObjectName));
            
            #line default
            #line hidden
            this.Write(" obj)\r\n        {\r\n            using (var session = app.CreateSession(Config.a" +
                    "ppDefaultLogin, Config.appDefaultPassword))\r\n            {\r\n                var " +
                    "obj1 = obj.Clone();\r\n                // создаём сущность\r\n            " +
                    "    var response = CreateEntity(session, obj);\r\n   \r\n                    #" +
                    "region Asserts\r\n                    Assert.That(response.StatusCode == HttpS" +
                    "tatusCode.OK, \"Response code is not 200, Response code: {0}\",\r\n               " +
                    "         response.StatusCode);\r\n                    Assert.That(ActionResu" +
                    "ltType.Success, Is.EqualTo(response.Data.Type), \"Action Result Type not equal" +
                    " to 1 (Success)\");\r\n\r\n                    #endregion\r\n\r\n                 " +
                    "   var returnedEntity = response.Data.Data.Object;\r\n                    Ass" +
                    "ert.Multiple(() =>\r\n                    {\r\n                    #region Assert" +
                    "s\r\n\r\n                    Assert.That(returnedEntity.GetKey(), Is.GreaterThan(" +
                    "0), \"id is not > 0\");\r\n\r\n                    AssertReturnedEntity(obj, returne" +
                    "dEntity);\r\n\r\n                    #endregion\r\n\r\n                    // вызывае" +
                    "м контроллер чтения, который дергает визард просмотра\r\n                    va" +
                    "r savedEntity = ReadEntity(session, returnedEntity.GetKey().ToString());\r\n\r\n    " +
                    "                #region Asserts\r\n\r\n                    AssertSavedEntity(obj, s" +
                    "avedEntity);\r\n\r\n                    #endregion\r\n\r\n                    if (Ent" +
                    "ityQuery() != null)\r\n                    {\r\n                        MethodInfo m" +
                    "ethod = typeof(");
            
            #line 61 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            
            #line default
            #line hidden
            this.Write(").GetMethod(\"ReadQueryEntity\");\r\n                        MethodInfo generic =" +
                    " method.MakeGenericMethod(EntityQuery());\r\n                        var queryEn" +
                    "tity = generic.Invoke(this, new object[] { session, returnedEntity.GetKey().To" +
                    "String() });\r\n\r\n                        // We need dynamic here to safely generate" +
                    " asserts \r\n                        // Also it is not possible to use a Type valu" +
                    "e to determine the type of an expression.\r\n                        AssertEntity" +
                    "Query(obj, ((IEnumerable<dynamic>)queryEntity).ToList());\r\n\r\n                   " +
                    " }\r\n                });\r\n\r\n            }\r\n        }\r\n\r\n        public virtual" +
                    " void ");
            
            #line 75 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.WizardName));
            
            #line default
            #line hidden
            this.Write("InvalidCreateTest(");
            
            #line 75 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
                                                                        Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.DataObjectName));
            
            #line default
            #line hidden
            this.Write(" obj)\r\n        {\r\n            throw new NotImplementedException();\r\n        }\r\n" +
                    "        \r\n        private static void AssertSavedEntity(");
            
            #line 80 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
                                       Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.DataObjectName));
            
            #line default
            #line hidden
            this.Write(" obj, List<");
            
            #line 80 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
                                                                                           Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.DataObjectName));
            
            #line default
            #line hidden
            this.Write("> savedEntity)\r\n        {\r\n            Assert.That(1, Is.EqualTo(savedEntity" +
                    ".Count), \"Response count != 1\");\r\n");
            
            #line 82 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
            foreach (var field in ScriptObject.Data.Fields){
					if (!(field is PlainDataObjectProperty property) || property.DatabaseMapping.Identity == false)
					{
            
            #line default
            #line hidden
            this.Write("            Assert.That(obj.");
            
            #line 86 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(field.Name));
            
            #line default
            #line hidden
            this.Write(", Is.EqualTo(savedEntity[0].");
            
            #line 86 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
                                                                                                    Write(this.ToStringHelper.ToStringWithCulture(field.Name));
            
            #line default
            #line hidden
            this.Write("), \"");
            
            #line 86 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
                                                                                                                                       Write(this.ToStringHelper.ToStringWithCulture(field.Name));
            
            #line default
            #line hidden
            this.Write(" is not equal\");\r\n");
            
            #line 87 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
				    }
         }
            
            #line default
            #line hidden
            this.Write("        }\r\n\r\n        private static void AssertReturnedEntity(");
            
            #line 90 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
                                           Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.DataObjectName));
            
            #line default
            #line hidden
            this.Write(" obj, ");
            
            #line 90 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
                                                                                    Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.DataObjectName));
            
            #line default
            #line hidden
            this.Write(" returnedEntity)\r\n        {\r\n");
            
            #line 92 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
            foreach (var field in ScriptObject.Data.Fields){
					if (!(field is PlainDataObjectProperty property) || property.DatabaseMapping.Identity == false)
					{
            
            #line default
            #line hidden
            this.Write("            Assert.That(obj.");
            
            #line 96 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(field.Name));
            
            #line default
            #line hidden
            this.Write(", Is.EqualTo(returnedEntity.");
            
            #line 96 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
                                                                                               Write(this.ToStringHelper.ToStringWithCulture(field.Name));
            
            #line default
            #line hidden
            this.Write("), \"");
            
            #line 96 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
                                                                                                                                       Write(this.ToStringHelper.ToStringWithCulture(field.Name));
            
            #line default
            #line hidden
            this.Write(" is not equal\");\r\n");
            
            #line 97 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
				    }
         }
            
            #line default
            #line hidden
            this.Write("        }\r\n\r\n        public virtual void AssertEntityQuery(");
            
            #line 100 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
                                     Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.DataObjectName));
            
            #line default
            #line hidden
            this.Write(" obj, List<dynamic> queryEntity)\r\n        {\r\n            var queryType = Entit" +
                    "yQuery();\r\n            if (queryType == null) return;\r\n\r\n            Assert.Are" +
                    "Equal(1, queryEntity.Count, \"Response count != 1\");\r\n");
            
            #line 105 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
            foreach (var field in ScriptObject.Data.Fields){
					if (!(field is PlainDataObjectProperty property) || property.DatabaseMapping.Identity == false)
					{
            
            #line default
            #line hidden
            this.Write("            if (queryType.GetProperty(\"");
            
            #line 107 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(field.Name));
            
            #line default
            #line hidden
            this.Write("\") != null)\r\n            {\r\n                Assert.That(obj.");
            
            #line 109 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
 Write(this.ToStringHelper.ToStringWithCulture(field.Name));
            
            #line default
            #line hidden
            this.Write(", Is.EqualTo(queryEntity[0].");
            
            #line 109 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
                                                                                            Write(this.ToStringHelper.ToStringWithCulture(field.Name));
            
            #line default
            #line hidden
            this.Write("), \"");
            
            #line 109 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
                                                                                                                         Write(this.ToStringHelper.ToStringWithCulture(field.Name));
            
            #line default
            #line hidden
            this.Write(" is not equal\");\r\n            }\r\n");
            
            #line 111 "S:\CodeCruiser master\SolveLix.CodeCruiser.Export.Templates\Transformation\API\Tests\CodeBehindCrudTestTemplate.tt"
				    }
   }
            
            #line default
            #line hidden
            this.Write("        }\r\n\r\n        public virtual Type EntityQuery()\r\n        {\r\n            return null;\r\n" +
                    "        }\r\n    }\r\n}\r\n\r\n\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
