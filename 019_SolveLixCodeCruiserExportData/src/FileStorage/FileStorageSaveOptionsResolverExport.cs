/*
 * Supplies the transformation data for one entity's file storage save options resolver, named
 * after the entity's code name. Each file link property gets a path expression: the resolver's
 * dynamic path for the property's storage name joined with the property's own postfix, which the
 * entity data then turns into an expression. GetUsedServices gathers the global contexts those
 * expressions use, adds the contexts flagged for file system path resolution, and maps them to
 * distinct services.
 */
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Export.Data.Domain;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SolveLix.CodeCruiser.Export.Data.FileStorage
{
    [SimpleManagedCodeExportImportFormat]
    public class FileStorageSaveOptionsResolverExport : NamedTextTransformExportData, IDependencyInjectionObject
    {
        public FileStorageSaveOptionsResolverExport(FileStorageExportResolver fileStorageResolver, DataEntityExport entity)
            : base(string.Concat(entity.CodeName, "FileStorageSaveOptionsResolver"))
        {
            FileStorageResolver = fileStorageResolver;
            Entity = entity;
        }

        private FileStorageExportResolver FileStorageResolver { get; }

        public DataEntityExport Entity { get; }

        public IEnumerable<UsedService> GetUsedServices(ITransformationExpressionContext context)
        {
            // HasFlag with a combined mask is true only for contexts that carry both the
            // EntityRepository and the QueryRepository flags, not either one alone.
            IEnumerable<IGlobalContext> result = context.GlobalContexts.Contexts.Where(c => c.CommonUsage.HasFlag(CommonUsageAreas.FileSystemPathResolverRepository));
            // The cast throws an InvalidCastException unless the expression context passed in is
            // also an ITransformationContext.
            var expressionContext = GetFileSystemPathExpressionContext((ITransformationContext)context);

            foreach (var property in Entity.FileLinkProperties)
            {
                Entity.Data.GetFileStorageFileSystemPathPostfixExpression(GetPathExpression(property), expressionContext, out IEnumerable<IGlobalContext> usedContexts);

                if (usedContexts != null)
                {
                    // Union drops contexts already collected, and the Distinct below also merges
                    // services that several contexts map to.
                    result = result.Union(usedContexts.ToList());
                }
            }

            return result.Select(c => context.GlobalContexts.GetGlobalContextService(c)).Distinct();
        }

        private string GetPathExpression(IObjectPropertyExport property)
        {
            string resolverPath = FileStorageResolver.GetDynamicFileSystemPath(property.FileStorageName);
            // Trimming separators from both ends keeps Path.Combine from treating a leading
            // separator as a rooted path and discarding resolverPath; for example "\docs\" becomes
            // "docs", so "files" and "docs" combine to "files\docs" on Windows.
            string propertyPath = property.FileStoragePathPostfix?.Trim(Path.DirectorySeparatorChar);

            // When both parts are null or empty, propertyPath is returned as it is, so the result
            // can be null or empty.
            if (string.IsNullOrEmpty(resolverPath))
            {
                return propertyPath;
            }
            else if (string.IsNullOrEmpty(propertyPath))
            {
                return resolverPath;
            }
            else
            {
                return Path.Combine(resolverPath, propertyPath);
            }
        }

        public InitializeExpressionContext GetFileSystemPathExpressionContext(ITransformationContext context)
        {
            return new InitializeExpressionContext(context.ExpressionProcessor, context.TypesManager.Manager, context.GlobalContexts.Contexts, false, "Origin", "entity");
        }

        public string GetFileSystemPathExpression(IObjectPropertyExport property, InitializeExpressionContext initilalizeContext)
        {
            // Builds the same path as GetUsedServices but calls the overload without the out
            // parameter, so the used contexts are not reported.
            return Entity.Data.GetFileStorageFileSystemPathPostfixExpression(GetPathExpression(property), initilalizeContext);
        }
    }
}
