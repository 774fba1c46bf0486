namespace SolveLix.CodeCruiser.Export.Templates.Transformation.DataAccess
{
    using System.Linq;
    using System.CodeDom.Compiler;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data;
    using SolveLix.CodeCruiser.Export.Data.Domain.DataAccess;
    using SolveLix.CodeCruiser.Export.Data.Domain;
    
    [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class DataObjectRepositoryTemplate : BaseTransformation<DataObjectRepositoryExport>
    {
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            var usedServices = ScriptObject.GetUsedServices(Context).OrderBy(s => s.VariableName).ToArray();

            PrintUsings(
                "System",
                "System.Linq",
                "BusinessFramework.WebAPI.Common.Data",
                "BusinessFramework.WebAPI.Contracts.Files",
                "{0}.Contracts",
                "{0}.WebAPI.Contracts",
                "{0}.WebAPI.Contracts.Repositories",
                Context.Usings.EnumTypes);
            
            this.Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            this.Write("\r\n{\r\n    /// <summary>\r\n    /// Repository for <see cref=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write("\"/> objects\r\n    /// </summary>\r\n    public sealed class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write(" : CodeBehind.CodeBehind");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write(", I");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write("\r\n    {\r\n        /// <summary>\r\n        /// Ctor\r\n        /// </summary>\r\n        public " +
                    "");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write("(\r\n            //--  custom dependencies\r\n            //-- /custom dependencies\r\n            ");
            this.PrintConstructorDependencyParameters(usedServices, printTypes: true);
            this.Write(") \r\n            : base(");
            this.PrintConstructorDependencyParameters(usedServices, printTypes: false);
            this.Write(")\r\n        {\r\n        }\r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
