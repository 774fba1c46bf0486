namespace SolveLix.CodeCruiser.Export.Templates.Transformation.DataAccess
{
    using System;
    using System.Linq;
    using SolveLix.CodeCruiser.Data.Contracts.Export;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.Domain.DataAccess;

    /// <inheritdoc/>
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class DataQueryRepositoryTemplate : BaseTransformation<DataQueryRepositoryExport>
	{
        /// <inheritdoc />
        public override string TransformText()
        {
            var context = this.Context;
            var dataObject = this.ScriptObject;
            if (dataObject == null) throw new InvalidOperationException("DataQueryRepositoryTemplate has no script object.");
            if (context == null) throw new InvalidOperationException("DataQueryRepositoryTemplate has no transformation context.");

            string classNamespace = context.Namespace ?? string.Empty;
            string className = context.ClassName ?? dataObject.Name;

            string dataObjectCodeName = dataObject.CodeName ?? "QueryObject";
            string entityUsing = string.Format(context.Usings?.Entities ?? "{0}.WebAPI.Contracts.DataObjects", context.NamespacePrefix);
            var queryObjectTypeName = dataObjectCodeName == "object"
                ? dataObjectCodeName
                : $"global::{entityUsing}.{dataObjectCodeName}";

            string customFilter = dataObject.Data?.Data?.CustomFilter;
            bool hasCustomFilter = dataObject.HasCustomFilter && !String.IsNullOrWhiteSpace(customFilter);

            var init = dataObject.GetUsedServices(context)
                                    ?.Where(s => s != null)
                                    .OrderBy(s => s.VariableName)
                                    .ToArray()
                                ?? Array.Empty<UsedService>();


            this.PrintUsings(new string[] { "System", "System.Linq", "BusinessFramework.WebAPI.Common.Data", "BusinessFramework.WebAPI.Contracts.Files", "{0}.Contracts", "{0}.WebAPI.Contracts", "{0}.WebAPI.Contracts.Repositories", context.Usings?.ServerGlobalContextInterfaces, context.Usings?.EnumTypes });
            
            #line 20 "DataQueryRepositoryTemplate.tt"

            this.Write("\r\nnamespace ");
            
            #line default
            #line hidden
            this.Write(this.ToStringHelper.ToStringWithCulture(classNamespace));
            this.Write("\r\n{\r\n    /// <summary>\r\n    /// Repository for <see cref=\"");
            
            #line default
            #line hidden
            this.Write(this.ToStringHelper.ToStringWithCulture(className));
            this.Write("\"/> objects\r\n    /// </summary>\r\n    public sealed class ");
            
            #line default
            #line hidden
            this.Write(this.ToStringHelper.ToStringWithCulture(className));
            this.Write(" : CodeBehind.CodeBehind");
            this.Write(this.ToStringHelper.ToStringWithCulture(className));
            this.Write(", I");
            this.Write(this.ToStringHelper.ToStringWithCulture(className));
            this.Write("\r\n    {\r\n        /// <summary>\r\n        /// Ctor\r\n        /// </summary>\r\n   " +
                    "     public ");
            
            #line default
            #line hidden
            this.Write(this.ToStringHelper.ToStringWithCulture(className));
            this.Write("(\r\n            //--  custom dependencies\r\n            //-- /custom d" +
                    "ependencies\r\n            ");
            
            #line default
            #line hidden
            DependencyExtensions.PrintConstructorDependencyParameters(this, init, "", true);
            this.Write(") \r\n            : base(");
            
            #line 50 "DataQueryRepositoryTemplate.tt"
 DependencyExtensions.PrintConstructorDependencyParameters(this, init, "", false); 
            
            #line default
            #line hidden
            this.Write(")\r\n        {\r\n        }\r\n");
            
            #line 53 "DataQueryRepositoryTemplate.tt"

            if (hasCustomFilter)
            {

            
            #line default
            #line hidden
            this.Write("\r\n        /// <summary>\r\n        /// Applying filter to result set\r\n        /// </summa" +
                    "ry>\r\n        /// <param name=\"source\"></param>\r\n        /// <returns></returns>" +
                    "\r\n        protected override IQueryable<");
            
            #line 63 "DataQueryRepositoryTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(queryObjectTypeName));
            this.Write("> ApplyFilter(IQueryable<");
            this.Write(this.ToStringHelper.ToStringWithCulture(queryObjectTypeName));
            this.Write("> source)\r\n        {\r\n            ");
            
            #line default
            #line hidden
            this.Write(this.ToStringHelper.ToStringWithCulture(customFilter));
            this.Write("\r\n        }\r\n");
            
            #line 66 "DataQueryRepositoryTemplate.tt"

            }

            
            #line default
            #line hidden
            this.Write("    \r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
	}
}
