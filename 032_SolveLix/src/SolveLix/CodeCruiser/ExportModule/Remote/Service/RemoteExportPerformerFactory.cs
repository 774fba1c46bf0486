/*
 * Builds remote export performers for the composition container. The constructor receives the long
 * list of client, file, window, settings and code services once and keeps them. Each Create call
 * pairs those services with the per-export solution, settings, trace, progress and cancellation
 * token to make a new RemoteExportPerformer. Every performer made by one factory therefore shares
 * the same service instances, while the per-export inputs belong to that performer alone. Of the
 * optional test-data fillers, at most one is kept.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Files;
using BusinessFramework.Client.Contracts.Services;
using SolveLix.Common.Logging;
using SolveLix.Common.Progress;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Export.Data.Services;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.ActionServices;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.Services.Contracts.Windows;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ExportModule.Remote.Service
{
    /// <summary>
    /// MEF registers this class under IRemoteExportPerformerFactory, so consumers import it by that
    /// interface rather than by the concrete type.
    /// </summary>
    [Export(typeof(IRemoteExportPerformerFactory))]
    internal sealed class RemoteExportPerformerFactory : IRemoteExportPerformerFactory
    {
        #region · Constructors ·

        /// <summary>
        /// The fillers parameter defaults to null, so the factory can still be built when no
        /// test-data filler is supplied; every other dependency is stored without a null check.
        /// </summary>
        public RemoteExportPerformerFactory(ISession session,
                                            IBuildTaskCollectionManager buildTaskCollectionManager,
                                            IFeatureCollectionManager featureCollectionManager,
                                            IUserTariffQueryCollectionManager userTariffQueryCollectionManager,
                                            IUserTariffFeatureQueryCollectionManager userTariffFeatureQueryCollectionManager,
                                            ITempService tempService,
                                            IBuildTaskActionService buildTaskActionService,
                                            IFileLinkService fileLinkService,
                                            IUserBuildTaskQueryCollectionManager userBuildTaskQueryCollectionManager,
                                            IWindowsService windowsService,
                                            ISettingsService settingsService,
                                            ICustomCodeService customCodeService,
                                            ExportTemplatePackOptions templatePackOptions,
                                            IEnumerable<ITestDataAiFiller> testDataAiFillers = null)
        {
            _userBuildTaskQueryCollectionManager = userBuildTaskQueryCollectionManager;
            _windowsService = windowsService;
            _settingsService = settingsService;
            _customCodeService = customCodeService;
            _templatePackOptions = templatePackOptions;
            // The null-conditional call plus FirstOrDefault leaves the field null both when no
            // sequence is passed and when it is empty; with, say, two fillers, only the first in
            // enumeration order is used and the second is ignored.
            _testDataAiFiller = testDataAiFillers?.FirstOrDefault();

            Session = session;
            BuildTaskCollectionManager = buildTaskCollectionManager;
            FeatureCollectionManager = featureCollectionManager;
            UserTariffQueryCollectionManager = userTariffQueryCollectionManager;
            UserTariffFeatureQueryCollectionManager = userTariffFeatureQueryCollectionManager;
            TempService = tempService;
            BuildTaskActionService = buildTaskActionService;
            FileLinkService = fileLinkService;
        }

        #endregion


        #region · Properties ·

        /// <summary>
        /// These get-only properties and the readonly fields below are set only in the constructor,
        /// so they hold the same instances for the factory's whole lifetime.
        /// </summary>
        private ISession Session { get; }

        private IBuildTaskCollectionManager BuildTaskCollectionManager { get; }
        private IFeatureCollectionManager FeatureCollectionManager { get; }
        private IUserTariffQueryCollectionManager UserTariffQueryCollectionManager { get; }
        private IUserTariffFeatureQueryCollectionManager UserTariffFeatureQueryCollectionManager { get; }
        private ITempService TempService { get; }
        private IBuildTaskActionService BuildTaskActionService { get; }
        private IFileLinkService FileLinkService { get; }
        #endregion


        #region · IRemoteExportPerformerFactory Members ·

        /// <summary>
        /// Does no checking of its inputs and returns a new performer on every call; the performer
        /// does the export work, and this method only wires it up.
        /// </summary>
        public RemoteExportPerformer Create(Solution solution,
                                            SolutionExportSettings solutionExportSettings,
                                            RemoteExportSettings remoteExportSettings,
                                            RemoteExportSolutionSettings remoteExportSolutionSettings,
                                            ITrace trace,
                                            IProgress progress,
                                            CancellationToken cancellationToken)
        {
            // Arguments are positional and must follow the RemoteExportPerformer constructor's
            // order: per-export inputs first, then the stored services. The last one may be null
            // when no filler was found.
            return new RemoteExportPerformer
            (
                solution,
                solutionExportSettings,
                remoteExportSettings,
                remoteExportSolutionSettings,
                trace,
                progress,
                cancellationToken,
                Session,
                BuildTaskCollectionManager,
                FeatureCollectionManager,
                UserTariffQueryCollectionManager,
                UserTariffFeatureQueryCollectionManager,
                TempService,
                BuildTaskActionService,
                FileLinkService,
                _userBuildTaskQueryCollectionManager,
                _windowsService,
                _settingsService,
                _customCodeService,
                _templatePackOptions,
                _testDataAiFiller
            );
        }
        /// <summary>
        /// These fields are read the same way as the properties above; storing them as fields
        /// instead changes nothing about how Create uses them.
        /// </summary>
        private readonly IUserBuildTaskQueryCollectionManager _userBuildTaskQueryCollectionManager;
        private readonly IWindowsService _windowsService;
        private readonly ISettingsService _settingsService;
        private readonly ICustomCodeService _customCodeService;
        private readonly ExportTemplatePackOptions _templatePackOptions;
        private readonly ITestDataAiFiller _testDataAiFiller;

        #endregion
    }
}
