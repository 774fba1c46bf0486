using System;
using System.CodeDom.Compiler;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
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
    /// Template class for 'FileStorage/FileStorageSaveOptionsSwitcher.tt'
    /// </summary>
    [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class FileStorageSaveOptionsSwitcher : BaseTransformation<FileStorageSaveOptionsSwitcherExport>
    {
        
        /// <inheritdoc />
        public override string TransformText()
        {
            PrintUsings("System", "{0}.WebAPI.Contracts", "BusinessFramework.WebAPI.Contracts.Files.Storage", "Microsoft.Extensions.DependencyInjection", "static {0}.WebAPI.Contracts.DomainObjectPropertyKeys");
            this.Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            this.Write(";\r\n\r\n/// <inheritdoc />\r\npublic sealed class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write("(IServiceProvider provider) : FileStorageSaveOptionsSwitcherBase\r\n{\r\n    /// <inheritdoc />\r\n    protected override IFileStorageSaveOptionsResolver GetResolver(int fieldId)\r\n    {\r\n        return fieldId switch\r\n        {\r\n");
            foreach (var resolver in base.ScriptObject.Resolvers)
            {
                foreach (var p in resolver.Entity.FileLinkProperties)
                {
                    this.Write("                ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(resolver.Entity.CodeName));
                    this.Write(".");
                    this.Write(this.ToStringHelper.ToStringWithCulture(p.CodeName));
                    this.Write(" => provider.GetRequiredService<");
                    this.Write(this.ToStringHelper.ToStringWithCulture(resolver.Name));
                    this.Write(">(),\r\n");
                }
            }
            this.Write("           _ => throw new ArgumentOutOfRangeException(nameof(fieldId), $\"Unknown fieldId={fieldId}\")\r\n        };\r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
