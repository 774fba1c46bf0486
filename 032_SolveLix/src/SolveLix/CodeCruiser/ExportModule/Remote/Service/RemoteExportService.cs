/*
 * Runs a remote export of a solution by asking the injected factory for a fresh performer built
 * from the call's inputs and immediately calling Perform on it, returning that result. The service
 * keeps nothing but the factory, so separate Export calls do not share performer state.
 */
using SolveLix.Common.Logging;
using SolveLix.Common.Progress;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using System.Threading;

namespace SolveLix.CodeCruiser.ExportModule.Remote.Service
{
    /// <summary>
    /// MEF registers this class under IRemoteExportService, which is how callers obtain it.
    /// </summary>
    [Export(typeof(IRemoteExportService))]    
    internal class RemoteExportService : IRemoteExportService
    {
        #region · Constructors ·

        public RemoteExportService(IRemoteExportPerformerFactory factory)
        {
            Factory = factory;
        }

        #endregion


        #region · Properties ·

        private IRemoteExportPerformerFactory Factory { get; }

        #endregion


        #region · IRemoteExportService Members ·

        /// <summary>
        /// Omitting the token passes default, which can never be cancelled; the token goes
        /// unchanged into the performer.
        /// </summary>
        public IExportResult Export(Solution solution,
                                    SolutionExportSettings solutionExportSettings,
                                    RemoteExportSettings remoteExportSettings,
                                    RemoteExportSolutionSettings remoteExportSolutionSettings,
                                    ITrace trace,
                                    IProgress progress,
                                    CancellationToken cancellationToken = default)
        {
            return Factory
                .Create(solution, solutionExportSettings, remoteExportSettings, remoteExportSolutionSettings, trace, progress, cancellationToken)
                .Perform();
        }

        #endregion
    }
}
