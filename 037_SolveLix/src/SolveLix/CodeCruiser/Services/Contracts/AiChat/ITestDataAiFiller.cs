using System;
using System.Threading;
using System.Threading.Tasks;

namespace SolveLix.CodeCruiser.Services.Contracts.AiChat
{
    /// <summary>
    /// Fills thematic test data rows for an export's seed script.
    /// </summary>
    public interface ITestDataAiFiller
    {
        /// <summary>
        /// Takes the tables as JSON and answers the rows to insert as JSON; report receives
        /// progress texts.
        /// </summary>
        Task<string> FillRowsJsonAsync(string schemaJson, Action<string> report, CancellationToken cancellationToken);
    }
}
