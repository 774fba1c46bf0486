/*
 * Wraps a client global context as export data, using the generic base for naming by code name and
 * for all other behaviour.
 */
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;

namespace SolveLix.CodeCruiser.Export.Data.Contexts
{
    [SimpleManagedCodeExportImportFormat]
    public sealed class ClientGlobalContextExport : GlobalContextExport<ClientGlobalContext>
    {
        public ClientGlobalContextExport(ClientGlobalContext data)
            : base(data)
        {
        }
    }
}
