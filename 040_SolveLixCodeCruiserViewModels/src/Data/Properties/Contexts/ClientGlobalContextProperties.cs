using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Contexts;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Contexts
{
    /// <summary>
    /// Panel of a client global context (name only).
    /// </summary>
    public sealed class ClientGlobalContextProperties : BaseProperties<ClientGlobalContext, ClientGlobalContextViewModel>
    {
    }
}
