using SolveLix.CodeCruiser.Data.Contracts.FileStorages;
using SolveLix.CodeCruiser.Data.FileStorages.Settings;
using SolveLix.CodeCruiser.Export.Data.Configuration;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using System.Collections.Generic;
using System.CodeDom.Compiler;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Server.Config
{
    /// <summary>
    ///     Server file storage config template
    /// </summary>
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class FileStoragesConfigTemplate : BaseTransformation<FileStoragesConfigExport>
    {
        #region Transform

        /// <summary>
        ///     Transform
        /// </summary>
        public override string TransformText()
        {
            this.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<fileStorages default=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Default));
            this.Write("\">\r\n");
            if (ScriptObject.Has(FileStorageType.FileSystem))
            {
                this.Write("\r\n    <fileSystemFileStorages>\r\n\r\n");
                foreach (FileStoragesConfigExport.FileStorageConfigExport<FileSystemFileStorageSettings> storage in ScriptObject.FileSystem)
                {
                    this.Write("        <fileSystemFileStorage name=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Name));
                    this.Write("\" path=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Settings.GetStaticPath()));
                    this.Write("\"/>\r\n");
                }
                this.Write("\r\n    </fileSystemFileStorages>\r\n");
            }
            if (ScriptObject.Has(FileStorageType.Database))
            {
                this.Write("\r\n    <databaseFileStorages>\r\n\r\n");
                foreach (FileStoragesConfigExport.FileStorageConfigExport<DatabaseFileStorageSettings> storage in ScriptObject.Database)
                {
                    this.Write("        <databaseFileStorage name=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Name));
                    this.Write("\" connectionName=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture((storage.Settings.Connection ?? this.ScriptObject.DefaultConnection).Name));
                    this.Write("\" tableName=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Settings.TableName));
                    this.Write("\"/>\r\n");
                }
                this.Write("\r\n    </databaseFileStorages>\r\n");
            }
            if (ScriptObject.Has(FileStorageType.AzureBlob))
            {
                this.Write("\r\n    <azureBlobFileStorages>\r\n\r\n");
                foreach (FileStoragesConfigExport.FileStorageConfigExport<AzureBlobFileStorageSettings> storage in ScriptObject.AzureBlob)
                {
                    this.Write("        <azureBlobFileStorage name=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Name));
                    this.Write("\" connectionName=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Settings.Connection.Name));
                    this.Write("\" containerName=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Settings.ContainerName));
                    this.Write("\"/>\r\n");
                }
                this.Write("\r\n    </azureBlobFileStorages>\r\n");
            }
            if (ScriptObject.Has(FileStorageType.Custom))
            {
                this.Write("\r\n    <customFileStorages>\r\n");
                foreach (FileStoragesConfigExport.FileStorageConfigExport<CustomFileStorageSettings> storage in ScriptObject.Custom)
                {
                    this.Write("\r\n        <customFileStorage name=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Name));
                    this.Write("\" typeName=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Settings.TypeName));
                    this.Write("\">\r\n");
                    foreach (KeyValuePair<string,string> pair in storage.Settings.KeyValuePairs)
                    {
                        this.Write("            <add key=\"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pair.Key));
                        this.Write("\" value=\"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pair.Value));
                        this.Write("\"/>\r\n");
                    }
                    this.Write("        </customFileStorage>\r\n");
                }
                this.Write("\r\n    </customFileStorages>\r\n");
            }
            if (ScriptObject.Has(FileStorageType.S3))
            {
                this.Write("\r\n    <s3FileStorages>\r\n\r\n");
                foreach (FileStoragesConfigExport.FileStorageConfigExport<S3FileStorageSettings> storage in ScriptObject.S3Storage)
                {
                    this.Write("        <s3FileStorage\r\n            name=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Name));
                    this.Write("\"\r\n            bucketName=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Settings.BucketName));
                    this.Write("\"\r\n            endpoint=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Settings.Endpoint));
                    this.Write("\"\r\n            accessKey=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Settings.AccessKey));
                    this.Write("\"\r\n            secretKey=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Settings.SecretKey));
                    this.Write("\"\r\n            basePath=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Settings.BasePath ?? string.Empty));
                    this.Write("\" />\r\n");
                }
                this.Write("\r\n    </s3FileStorages>\r\n");
            }
            this.Write("\r\n</fileStorages>");
            return this.GenerationEnvironment.ToString();
        }

        #endregion
    }
}
