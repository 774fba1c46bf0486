using System;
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
    using global::SolveLix.CodeCruiser.Export.Data;
    using global::SolveLix.CodeCruiser.Data.DataObjects;
    
    
    /// <summary>
    /// Template class for 'Transformations/FileStorage/CodeBehindFileStorageSaveOptionsResolver.tt'
    /// </summary>
    [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CodeBehindFileStorageSaveOptionsResolver : BaseTransformation<CodeBehindExport<FileStorageSaveOptionsResolverExport>>
    {
        
        /// <inheritdoc />
        public override string TransformText()
        {
            var services = base.ScriptObject.GetUsedServices(Context).OrderBy(s => s.VariableName).ToArray();
            PrintUsings("System", "BusinessFramework.WebAPI.Contracts.Files.Storage", "{0}.WebAPI.Contracts", Context.Usings.Entities, Context.Usings.ServerGlobalContextInterfaces);
            var data = base.ScriptObject.Data;
            var entityName = data.Entity.CodeName;
            this.Write("namespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            this.Write("\r\n{\r\n    /// <summary>\r\n    /// Save file storage options resolver for <see cref=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(entityName));
            this.Write("\"/>\r\n    /// </summary>\r\n    public abstract class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write(" : IFileStorageSaveOptionsResolver\r\n    {\r\n        /// <summary>\r\n        /// Ctor\r\n        /// </summary>\r\n        protected ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write("(");
            this.PrintConstructorDependencyParameters(services, "", true);
            this.Write(")\r\n        {\r\n");
            this.PrintClrConstructorInitDependencies(services, "            ");
            this.Write("        }\r\n\r\n");
            this.PrintClrDependencyProperties(services, "        ", "protected ", null);
            this.Write("\r\n        /// <inheritdoc />\r\n        public FileStorageSaveOptions GetSaveOptions(FileStorageType fileStorageType, int fieldId, object entity)\r\n        {\r\n            switch (fieldId)\r\n            {\r\n");
            foreach (var fileLink in data.Entity.FileLinkProperties)
            {
                var fileLinkName = fileLink.CodeName;
                this.Write("                #region ");
                this.Write(this.ToStringHelper.ToStringWithCulture(fileLinkName));
                this.Write("\r\n                case DomainObjectPropertyKeys.");
                this.Write(this.ToStringHelper.ToStringWithCulture(entityName));
                this.Write(".");
                this.Write(this.ToStringHelper.ToStringWithCulture(fileLinkName));
                this.Write(":\r\n                    switch (fileStorageType)\r\n                    {\r\n                        case FileStorageType.None:\r\n                            return null;\r\n                        case FileStorageType.FileSystem:\r\n                            return Get");
                this.Write(this.ToStringHelper.ToStringWithCulture(fileLinkName));
                this.Write("_FileSystemSaveOptions((");
                this.Write(this.ToStringHelper.ToStringWithCulture(entityName));
                this.Write(") entity);\r\n                        case FileStorageType.Database:\r\n                            return Get");
                this.Write(this.ToStringHelper.ToStringWithCulture(fileLinkName));
                this.Write("_DatabaseSaveOptions((");
                this.Write(this.ToStringHelper.ToStringWithCulture(entityName));
                this.Write(") entity);\r\n                        case FileStorageType.AzureBlob:\r\n                            return Get");
                this.Write(this.ToStringHelper.ToStringWithCulture(fileLinkName));
                this.Write("_AzureBlobSaveOptions((");
                this.Write(this.ToStringHelper.ToStringWithCulture(entityName));
                this.Write(") entity);\r\n                        case FileStorageType.Custom:\r\n                            return Get");
                this.Write(this.ToStringHelper.ToStringWithCulture(fileLinkName));
                this.Write("_CustomSaveOptions((");
                this.Write(this.ToStringHelper.ToStringWithCulture(entityName));
                this.Write(") entity);\r\n                        case FileStorageType.S3:\r\n                            return Get");
                this.Write(this.ToStringHelper.ToStringWithCulture(fileLinkName));
                this.Write("_S3SaveOptions((");
                this.Write(this.ToStringHelper.ToStringWithCulture(entityName));
                this.Write(") entity);\r\n                        default:\r\n                            throw new ArgumentOutOfRangeException(nameof(fileStorageType), fileStorageType, null);\r\n                    }\r\n                #endregion\r\n");
            }
            this.Write("                default:\r\n                    throw new ArgumentOutOfRangeException(nameof(fieldId), $\"Unknown fieldId={fieldId}\");\r\n            }\r\n        }\r\n");
            var fsPathContext = data.GetFileSystemPathExpressionContext(Context);
            foreach (var fileLink in data.Entity.FileLinkProperties)
            {
                var fileLinkName = fileLink.CodeName;
                this.Write("        protected virtual FileSystemFileStorageSaveOptions Get");
                this.Write(this.ToStringHelper.ToStringWithCulture(fileLinkName));
                this.Write("_FileSystemSaveOptions(");
                this.Write(this.ToStringHelper.ToStringWithCulture(entityName));
                this.Write(" entity)\r\n        {\r\n");
                var path = data.GetFileSystemPathExpression(fileLink, fsPathContext);
                if (string.IsNullOrEmpty(path))
                {
                    this.Write("            return null;\r\n");
                }
                else
                {
                    this.Write("            return new FileSystemFileStorageSaveOptions(");
                    this.Write(this.ToStringHelper.ToStringWithCulture(path));
                    this.Write(");\r\n");
                }
                this.Write("        }\r\n        protected virtual CustomFileStorageSaveOptions Get");
                this.Write(this.ToStringHelper.ToStringWithCulture(fileLinkName));
                this.Write("_CustomSaveOptions(");
                this.Write(this.ToStringHelper.ToStringWithCulture(entityName));
                this.Write(" entity)\r\n        {\r\n            return new CustomFileStorageSaveOptions(entity);\r\n        }\r\n        private AzureBlobFileStorageSaveOptions Get");
                this.Write(this.ToStringHelper.ToStringWithCulture(fileLinkName));
                this.Write("_AzureBlobSaveOptions(");
                this.Write(this.ToStringHelper.ToStringWithCulture(entityName));
                this.Write(" entity)\r\n        {\r\n            return null;\r\n        }\r\n        private DatabaseFileStorageSaveOptions Get");
                this.Write(this.ToStringHelper.ToStringWithCulture(fileLinkName));
                this.Write("_DatabaseSaveOptions(");
                this.Write(this.ToStringHelper.ToStringWithCulture(entityName));
                this.Write(" entity)\r\n        {\r\n            return null;\r\n        }\r\n        private S3FileStorageSaveOptions Get");
                this.Write(this.ToStringHelper.ToStringWithCulture(fileLinkName));
                this.Write("_S3SaveOptions(");
                this.Write(this.ToStringHelper.ToStringWithCulture(entityName));
                this.Write(" entity)\r\n        {\r\n            return null;\r\n        }\r\n");
            }
            this.Write("    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
