/*
 * Public contract for a remote export: a single call takes the solution, its settings, a trace and
 * a progress sink and returns an IExportResult.
 */
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.Common.Logging;
using SolveLix.Common.Progress;
using System.Threading;

namespace SolveLix.CodeCruiser.ExportModule.Remote.Service
{
	public interface IRemoteExportService
	{
		/// <summary>
		/// Callers may omit the token, which then defaults to default(CancellationToken), a token
		/// that never signals cancellation.
		/// </summary>
		IExportResult Export(Solution solution, SolutionExportSettings solutionExportSettings, RemoteExportSettings remoteExportSettings, RemoteExportSolutionSettings remoteExportSolutionSettings, ITrace trace, IProgress progress, CancellationToken cancellationToken = default(CancellationToken));
	}
}
