using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.Export.Data.Contexts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.WebAngular.Contexts
{
    /// <summary>
    /// Browser service of a client global context, under the given file name.
    /// </summary>
    [JavaScriptExportImportFormat]
    public sealed class ClientGlobalContextExport : GlobalContextExport<ClientGlobalContext>
    {
        public ClientGlobalContextExport(ClientGlobalContext data, string name)
            : base(data, name)
        {
        }
    }

    /// <summary>
    /// Browser service that reads a public server global context, under the given file name.
    /// </summary>
    [JavaScriptExportImportFormat]
    public sealed class ClientSideServerGlobalContextExport : NamedTextTransformExportData
    {
        public ClientSideServerGlobalContextExport(ServerGlobalContextExport data, string name)
            : base(name)
        {
            Data = data;
        }

        public ServerGlobalContextExport Data { get; }
    }
}
