namespace SolveLix.CodeCruiser.Export.Templates.Transformation.DataAccess
{
    using System.Linq;
    using SolveLix.CodeCruiser.Data.Contracts.Export;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.Domain.DataAccess;

    /// <inheritdoc/>
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ExternalSourceDataObjectRepositoryTemplate : BaseTransformation<ExternalSourceDataObjectRepositoryExport>
	{
        /// <inheritdoc />
        public override string TransformText()
        {
            var init = this.ScriptObject.GetUsedServices(this.Context).OrderBy(s=>s.VariableName).ToArray();
            string entityUsing = string.Format(this.Context.Usings?.Entities ?? "{0}.WebAPI.Contracts.DataObjects", this.Context.NamespacePrefix);
            var entityTypeName = $"global::{entityUsing}.{this.ScriptObject.Data.CodeName}";

            this.PrintUsings(new string[] { "System.Linq", "BusinessFramework.Contracts", "BusinessFramework.WebAPI.Common.Data", "BusinessFramework.WebAPI.Contracts.Files", "{0}.Contracts", "{0}.WebAPI.Contracts", "{0}.WebAPI.Contracts.DataObjects", "{0}.WebAPI.Contracts.Repositories", this.Context.Usings?.EnumTypes });
            
            #line default
            #line hidden
            this.Write("\r\nnamespace ");
            
            #line 22 "ExternalSourceDataObjectRepositoryTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
            this.Write(";\r\n\r\n/// <summary>\r\n/// Repository for <see cref=\"");
            
            #line 25 "ExternalSourceDataObjectRepositoryTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write("\"/> objects\r\n/// </summary>\r\npublic sealed class ");
            
            #line 27 "ExternalSourceDataObjectRepositoryTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write(" : CodeBehind.CodeBehind");
            
            #line 27 "ExternalSourceDataObjectRepositoryTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write(", I");
            
            #line 27 "ExternalSourceDataObjectRepositoryTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write("\r\n{\r\n    /// <summary>\r\n    /// Ctor\r\n    /// </summary>\r\n    public ");
            
            #line 33 "ExternalSourceDataObjectRepositoryTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write("(\r\n        //--  custom dependencies\r\n        //-- /custom dependencies\r\n    " +
                    "    ");
            
            #line default
            #line hidden
            DependencyExtensions.PrintConstructorDependencyParameters(this, init, "", true);
            this.Write(") \r\n\t    : base(");
            
            #line 38 "ExternalSourceDataObjectRepositoryTemplate.tt"
 DependencyExtensions.PrintConstructorDependencyParameters(this, init, "", false); 
            
            #line default
            #line hidden
            this.Write(")\r\n    {\r\n    }\r\n\r\n");
            
            #line 41 "ExternalSourceDataObjectRepositoryTemplate.tt"

                var keyType = this.ScriptObject.Data.GetKeyType(((ITransformationExpressionContext)this.Context).TypesManager);
                var keyFields = this.ScriptObject.Data.Data.Key.Fields;
                // a member named like its class is renamed in the generated code
                string keyFilterExpression = keyFields.Length == 1
                    ? $"entity.{SafeLeftExpression(keyFields[0].CodeName)} == key"
                    : string.Join(" && ", keyFields.Select(p => $"entity.{SafeLeftExpression(p.CodeName)} == key.{p.CodeName}"));
                #line default
                #line hidden
                this.Write("    /// <inheritdoc />\r\n    public override IQueryable<");
                
                #line 47 "ExternalSourceDataObjectRepositoryTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(entityTypeName));
                this.Write("> Set(bool securedSelect = true, QuickFilter quickFilter = null)\r\n    {\r\n        //T" +
                        "ODO: Implement getting external source ");
                
                #line 49 "ExternalSourceDataObjectRepositoryTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(entityTypeName));
                this.Write("\r\n        throw new System.NotImplementedException(\"External source repository" +
                        " is not implemented for ");
                
                #line 50 "ExternalSourceDataObjectRepositoryTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(entityTypeName));
                this.Write("\");\r\n    }\r\n\r\n    /// <inheritdoc />\r\n    public override ");
                
                #line 53 "ExternalSourceDataObjectRepositoryTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(entityTypeName));
                this.Write(" GetByKey(");
                
                #line 53 "ExternalSourceDataObjectRepositoryTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(keyType));
                this.Write(" key)\r\n    {\r\n        //TODO: Can be override for optimization\r\n        retu" +
                        "rn Set().FirstOrDefault(entity => ");
                
                #line 55 "ExternalSourceDataObjectRepositoryTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(keyFilterExpression));
                this.Write(");\r\n    }\r\n\r\n    /// <inheritdoc />\r\n    public override void Save()\r\n    {" +
                        "\r\n    }\r\n\r\n    /// <inheritdoc />\r\n    public override ");
                
                #line 61 "ExternalSourceDataObjectRepositoryTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(entityTypeName));
                this.Write(" Create(");
                
                #line 61 "ExternalSourceDataObjectRepositoryTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(entityTypeName));
                this.Write(" entity)\r\n    {\r\n        throw new System.NotImplementedException(\"External s" +
                        "ource repository CreateAction is not implemented for ");
                
                #line 63 "ExternalSourceDataObjectRepositoryTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(entityTypeName));
                this.Write("\");\r\n    }\r\n\r\n    /// <inheritdoc />\r\n    public override ");
                
                #line 66 "ExternalSourceDataObjectRepositoryTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Data.CodeName));
                this.Write(" Update(");
                
                #line 66 "ExternalSourceDataObjectRepositoryTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Data.CodeName));
                this.Write(" entity)\r\n    {\r\n        throw new System.NotImplementedException(\"External s" +
                        "ource repository UpdateAction is not implemented for ");
                
                #line 68 "ExternalSourceDataObjectRepositoryTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Data.CodeName));
                this.Write("\");\r\n    }\r\n\r\n    /// <inheritdoc />\r\n    public override void Delete(");
                
                #line 71 "ExternalSourceDataObjectRepositoryTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Data.CodeName));
                this.Write(" entity)\r\n    {\r\n        throw new System.NotImplementedException(\"External s" +
                        "ource repository DeleteAction is not implemented for ");
                
                #line 73 "ExternalSourceDataObjectRepositoryTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Data.CodeName));
                this.Write("\");\r\n    }\r\n\r\n    /// <inheritdoc />\r\n    public override void Delete(");
                
                #line 76 "ExternalSourceDataObjectRepositoryTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(keyType));
                this.Write(" key)\r\n    {\r\n        throw new System.NotImplementedException(\"External s" +
                        "ource repository DeleteAction is not implemented for ");
                
                #line 78 "ExternalSourceDataObjectRepositoryTemplate.tt"
                this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Data.CodeName));
                this.Write("\");\r\n    }\r\n}\r\n");
                return this.GenerationEnvironment.ToString();
        }

        private string SafeLeftExpression(string memberCodeName)
        {
            if (!string.Equals(memberCodeName, this.ScriptObject.Data.CodeName, System.StringComparison.Ordinal))
                return memberCodeName;
            return memberCodeName + "Value";
        }
    }
}
