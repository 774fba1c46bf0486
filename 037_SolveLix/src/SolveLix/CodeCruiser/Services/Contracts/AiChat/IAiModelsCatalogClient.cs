using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace SolveLix.CodeCruiser.Services.Contracts.AiChat
{
    /// <summary>
    /// Lists the models the configured AI provider offers.
    /// </summary>
    public interface IAiModelsCatalogClient
    {
        Task<IReadOnlyList<string>> GetModelsAsync(CancellationToken cancellationToken);
    }
}
