/*
 * Declares an internal factory contract with one method. That method builds a
 * RemoteExportPerformer from a solution, its three export settings objects, a trace, a progress
 * sink and a cancellation token.
 */
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data;

namespace SolveLix.CodeCruiser.ExportModule.Remote.Service
{
	using System.Threading;
	using SolveLix.Common.Logging;
	using SolveLix.Common.Progress;

	internal interface IRemoteExportPerformerFactory
	{
		RemoteExportPerformer Create(Solution solution, SolutionExportSettings solutionExportSettings, RemoteExportSettings remoteExportSettings, RemoteExportSolutionSettings remoteExportSolutionSettings, ITrace trace, IProgress progress, CancellationToken cancellationToken);
	}
}
