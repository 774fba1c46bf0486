namespace SolveLix.CodeCruiser.Export.Templates.Transformation.DataAccess
{
    using System.Linq;
    using System.CodeDom.Compiler;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data;
    using SolveLix.CodeCruiser.Export.Data.Domain.DataAccess;
    using SolveLix.CodeCruiser.Export.Data.Domain;
    
    [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CodeBehindExternalSourceDataObjectRepositoryTemplate : BaseTransformation<CodeBehindExport<ExternalSourceDataObjectRepositoryExport>>
    {
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            var export = ScriptObject.Data;
            var entitiesNamespace = string.Format(Context.Usings?.Entities ?? "{0}.WebAPI.Contracts.DataObjects", Context.NamespacePrefix);
            var objectType = $"global::{entitiesNamespace}.{export.Data.CodeName}";
            PrintUsings(
                    "System",
                    "System.Linq",
                    "BusinessFramework.Contracts",
                    "BusinessFramework.WebAPI.Common.Data",
                    "BusinessFramework.WebAPI.Common.Data.External",
                    "BusinessFramework.WebAPI.Contracts.Data",
                    Context.Usings?.EntityKeys,
                    "{0}.WebAPI.Contracts",
                    "{0}.WebAPI.Contracts.Repositories");

            var keyType = export.Data.GetKeyType(Context.TypesManager);
            var usedServices = export.GetUsedServices(Context).OrderBy(s => s.VariableName).ToArray();
            
            this.Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            this.Write("\r\n{\r\n    /// <summary>\r\n    /// Repository for <see cref=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write("\"/> objects\r\n    /// </summary>\r\n    public abstract class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write(" : ExternalSourceRepository<");
            this.Write(this.ToStringHelper.ToStringWithCulture(objectType));
            this.Write(", ");
            this.Write(this.ToStringHelper.ToStringWithCulture(keyType));
            this.Write(">\r\n    {\r\n        /// <summary>\r\n        /// Ctor\r\n        /// </summary>\r\n        protected ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write("(");
            this.PrintConstructorDependencyParameters(usedServices, printTypes: true);
            this.Write(") \r\n        {\r\n");
            this.PrintClrConstructorInitDependencies(usedServices, "            ");
            this.Write("\r\n        }\r\n\r\n");
            this.PrintClrDependencyProperties(usedServices, "        ", "protected ");
            this.Write("  \r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
