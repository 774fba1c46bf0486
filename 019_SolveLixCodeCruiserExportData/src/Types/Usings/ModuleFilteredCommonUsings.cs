/*
 * Decorates another ICommonUsings with one module's contents. A category's namespace is copied
 * only when the module has something of that kind, and otherwise left null. All values are fixed
 * in the constructor, so later changes to the module are not reflected. Nulls left here are
 * dropped by ExportDataTypeManager.GetUsings, so a filtered-out category never becomes a using.
 */
using System.Linq;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Export;

namespace SolveLix.CodeCruiser.Export.Data.Types.Usings
{
    public sealed class ModuleFilteredCommonUsings : ICommonUsings
    {
        public ModuleFilteredCommonUsings(Module module, ICommonUsings commonUsings)
        {
            // Common for all modules
            CommonMetadata = commonUsings.CommonMetadata;
            WinClientCommonResources = commonUsings.WinClientCommonResources;
            
            // Action service and context categories always carry their interface namespace
            // together with the implementation namespace, as a pair.
            if (module.ServerActionServices.Count > 0)
            {
                ServerActionServices = commonUsings.ServerActionServices;
                ServerActionServiceInterfaces = commonUsings.ServerActionServiceInterfaces;
            }
            
            if (module.ClientActionServices.Count > 0)
            {
                ClientActionServices = commonUsings.ClientActionServices;
                ClientActionServiceInterfaces = commonUsings.ClientActionServiceInterfaces;
            }
            
            if (module.ServerContexts.Count > 0)
            {
                ServerGlobalContexts = commonUsings.ServerGlobalContexts;
                ServerGlobalContextInterfaces = commonUsings.ServerGlobalContextInterfaces;
            }
            
            if (module.ClientContexts.Count > 0)
            {
                ClientGlobalContexts = commonUsings.ClientGlobalContexts;
                ClientGlobalContextInterfaces = commonUsings.ClientGlobalContextInterfaces;
            }

            // Custom types and enums each depend only on their own collection being non-empty.
            if (module.CustomTypes.Count > 0)
                CustomTypes = commonUsings.CustomTypes;

            if (module.Enums.Count > 0)
                EnumTypes = commonUsings.EnumTypes;
            
            // File data and file link namespaces are kept for every module, like the metadata and
            // resource namespaces above.
            FileData = commonUsings.FileData;
            FileLink = commonUsings.FileLink;
            
            Entities = commonUsings.Entities;
            
            // Entities is copied unconditionally, but EntityKeys only when some entity in the
            // module has a composite key. This matches the HasMultiKey check
            // ClrExportDataTypeManager.GetUsing applies before yielding EntityKeys.
            if (module.GetAllEntities().Any(e => e.HasMultiKey))
                EntityKeys = commonUsings.EntityKeys;
            
            // Only used in codebehind for screens
            if (module.ScreenGroups.SelectMany(g => g.Screens).Any())
                Screens = commonUsings.Screens;
        }
        public string CommonMetadata { get; }
        public string WinClientCommonResources { get; }
        public string ServerActionServices { get; }
        public string ServerActionServiceInterfaces { get; }
        public string ClientActionServices { get; }
        public string ClientActionServiceInterfaces { get; }
        public string ServerGlobalContexts { get; }
        public string ServerGlobalContextInterfaces { get; }
        public string ClientGlobalContexts { get; }
        public string ClientGlobalContextInterfaces { get; }
        public string FileData { get; }
        public string FileLink { get; }
        public string Entities { get; }
        public string EntityKeys { get; }
        public string EnumTypes { get; }
        public string Screens { get; }
        public string CustomTypes { get; }
    }
}
