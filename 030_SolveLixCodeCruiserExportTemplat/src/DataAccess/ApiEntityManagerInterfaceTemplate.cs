using System.CodeDom.Compiler;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using System.Linq;
using SolveLix.CodeCruiser.Export.Data.Domain.DataAccess;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.DataAccess
{
    using global::SolveLix.CodeCruiser.Data.DataObjects;
    using global::SolveLix.CodeCruiser.Export.Data.Domain;
    
    
    /// <summary>
    /// Template class for 'Transformations/DataAccess/ApiEntityManagerInterfaceTemplate.tt'
    /// </summary>
    [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ApiEntityManagerInterfaceTemplate : BaseTransformation<ApiEntityManagerInterfaceExport>
    {
        
        /// <inheritdoc />
        public override string TransformText()
        {
            PrintUsings("System", "System.Linq", "BusinessFramework.WebAPI.Contracts.Data");
            var entitiesNs = string.Format(Context.Usings.Entities ?? "{0}.WebAPI.Contracts.DataObjects", Context.NamespacePrefix);
            this.Write("\r\n\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            this.Write(";\r\n\r\n[ResolveDependency]\r\npublic interface IApiEntityManager : IEntityManager\r\n{\r\n");
            foreach (var dataObject in ScriptObject.DataObjects)
            {
                this.Write("        IQueryable<global::");
                this.Write(this.ToStringHelper.ToStringWithCulture(entitiesNs));
                this.Write(".");
                this.Write(this.ToStringHelper.ToStringWithCulture(dataObject.CodeName));
                this.Write("> ");
                this.Write(this.ToStringHelper.ToStringWithCulture(dataObject.CodeName.Pluralize(true)));
                this.Write(" { get; }\r\n");
            }
            this.Write("}\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
