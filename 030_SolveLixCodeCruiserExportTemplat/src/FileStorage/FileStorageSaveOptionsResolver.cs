using System.CodeDom.Compiler;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Domain;
using SolveLix.CodeCruiser.Export.Data.FileStorage;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.FileStorage
{
    using global::SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
    using global::SolveLix.CodeCruiser.Export.Templates.Transformation;
    using global::Microsoft.Extensions.DependencyInjection;
    using global::SolveLix.CodeCruiser.Data.DataObjects;
    
    
    /// <summary>
    /// Template class for 'Transformations/FileStorage/FileStorageSaveOptionsResolver.tt'
    /// </summary>
    [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class FileStorageSaveOptionsResolver : BaseTransformation<FileStorageSaveOptionsResolverExport>
    {
        
        /// <inheritdoc />
        public override string TransformText()
        {
            var services = base.ScriptObject.GetUsedServices(Context).OrderBy(s => s.VariableName).ToArray();
            PrintUsings(Context.Usings.ServerGlobalContextInterfaces);
            this.Write("namespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            this.Write(";\r\n\r\n/// <inheritdoc />\r\n[ResolveDependency]\r\npublic sealed class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write(" : CodeBehind.CodeBehind");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write("\r\n{\r\n    /// <summary>\r\n    /// Ctor\r\n    /// </summary>\r\n    public ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write("(\r\n        //--  custom dependencies\r\n        //-- /custom dependencies\r\n            ");
            this.PrintConstructorDependencyParameters(services, "", true);
            this.Write(") \r\n        : base(");
            this.PrintConstructorDependencyParameters(services, "", false);
            this.Write(")\r\n    {\r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
