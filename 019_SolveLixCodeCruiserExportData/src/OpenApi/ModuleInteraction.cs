/*
 * Answers the OpenAPI generator's questions about the current module, reading from the export
 * context's module on each call. The action and entity queries keep only items whose security is
 * not reported as all private for the relevant permissions. GetDataTypeHandlesRecursive walks a
 * type graph depth first, and the shared _walking set stops cycles, so one instance should not run
 * walks concurrently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.OpenApi;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi
{
    /// <summary>
    /// Bridges the module model to the OpenAPI document generator.
    /// </summary>
    internal sealed partial class ModuleInteraction : IModuleInteraction
    {
        private readonly IExportContext _exportContext;

        public ModuleInteraction(IExportContext exportContext)
        {
            _exportContext = exportContext;
        }

        public string Name => _exportContext.Module.Name;

        public string ApplicationName => _exportContext.Module.ApplicationName;

        public string Description => _exportContext.Module.Description;

        public Version DomainVersion => _exportContext.Module.DomainVersion;

        public IDataType GetDataType(Guid dataTypeKey)
        {
            return _exportContext.Module.GetDataType(dataTypeKey);
        }

        public DataTypeHandle GetDataTypeHandle(ITyped typed)
        {
            return typed.GetDataType(_exportContext.Module.GetTypesManager());
        }

        public Uri GetApiUrl(string path)
        {
            var uriBuilder = new UriBuilder(_exportContext.Module.DevelopmentApiHost)
            {
                Port = _exportContext.Module.ApiPort
            };
            // The host path's trailing slash is removed before joining, so host path "/api/" and
            // path "odata" give "/api/odata".
            uriBuilder.Path = string.Join("/",
                System.Text.RegularExpressions.Regex.Replace(uriBuilder.Path, "/$", string.Empty),
                path);
            return uriBuilder.Uri;
        }

        public SolveLix.CodeCruiser.Data.Actions.Implementations.ServerActionImplementationService GetServerActionService(
            SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations.IActionImplementation action)
        {
            // Returns the first service whose implementations contain the action, or null if no
            // service does.
            return _exportContext.Module.ServerActionServices
                .FirstOrDefault(s => s.Implementations.Contains(action));
        }

        public IEnumerable<SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations.IActionImplementation> GetPublicActions()
        {
            // The is { } pattern drops null entries; an action is kept unless its security reports
            // Execute as all private.
            return _exportContext.Module.ServerActionServices
                .SelectMany(q => q.Implementations)
                .Where(action => action is { } secured && !secured.Security.IsAllPrivate(
                    SolveLix.CodeCruiser.Data.Contracts.Security.SecurityPermission.Execute));
        }

        public IEnumerable<IEntity> GetPublicEntities()
        {
            // Tables sorted by name come first, then queries sorted by name; Union drops
            // duplicates, keeping the first occurrence. An entity stays unless Read, Update and
            // Create are all reported private.
            return _exportContext.Module.DataObjects.Cast<IEntity>()
                .OrderBy(table => table.Name)
                .Union(_exportContext.Module.DataQueries.OrderBy(query => query.Name))
                .Where(t => !t.Security.IsAllPrivate(
                    SolveLix.CodeCruiser.Data.Contracts.Security.SecurityPermission.Read,
                    SolveLix.CodeCruiser.Data.Contracts.Security.SecurityPermission.Update,
                    SolveLix.CodeCruiser.Data.Contracts.Security.SecurityPermission.Create));
        }

        /// <summary>
        /// The handle, its item type when it is a collection, and the types a custom type is built of
        /// (base type and properties); a custom type already being walked is not walked again.
        /// </summary>
        public IEnumerable<DataTypeHandle> GetDataTypeHandlesRecursive(DataTypeHandle dataTypeHandle)
        {
            // Empty handles yield nothing. Add returns false for a handle already on the current
            // path, which ends a cycle such as a type whose property refers back to it.
            if (dataTypeHandle.IsEmpty || !_walking.Add(dataTypeHandle))
                return Enumerable.Empty<DataTypeHandle>();
            try
            {
                var handles = new List<DataTypeHandle> { dataTypeHandle };
                // For example, a list of Order yields the list handle, then Order, then Order's
                // base and property types.
                if (dataTypeHandle.IsCollection)
                    handles.AddRange(GetDataTypeHandlesRecursive(dataTypeHandle.AsNotCollection()));
                else if (GetDataType(dataTypeHandle.Guid) is CustomDataType custom)
                {
                    if (custom.BaseDataTypeKey.HasValue)
                        handles.AddRange(GetDataTypeHandlesRecursive(new DataTypeHandle(custom.BaseDataTypeKey.Value)));
                    handles.AddRange(custom.Custom.Values.SelectMany(CollectionUnwrappedDataTypeHandleRecursive));
                }
                return handles;
            }
            finally
            {
                // Removed on exit so the set holds only the current path; a type reached through
                // two branches is walked twice and can appear more than once.
                _walking.Remove(dataTypeHandle);
            }
        }

        private readonly HashSet<DataTypeHandle> _walking = new();

        private IEnumerable<DataTypeHandle> CollectionUnwrappedDataTypeHandleRecursive(ICustomTypeProperty customTypeProperty)
        {
            return GetDataTypeHandlesRecursive(customTypeProperty.GetDataType(_exportContext.Module.GetTypesManager()));
        }
    }
}
