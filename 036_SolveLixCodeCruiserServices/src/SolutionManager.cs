/*
 * Creates, loads and saves solutions, pairing each one with an origin solution that is read from a
 * binary stream supplied by the origin database switcher for the connection's database platform. A
 * new solution starts from that origin, or from BinarySolution.Create when GetOrigin yields null,
 * and then receives a name, default module settings, the default connection and default controls.
 * Loading reads JSON or binary files. Unless system objects may be edited, it then merges the
 * origin into the result for backward compatibility. One serialization context, built in the
 * constructor, is shared by every read.
 */
using SolveLix.CodeCruiser.Data.Serialization.Binary;
using SolveLix.CodeCruiser.Database.Contracts;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.Common;
using System;
using System.IO;
using BinarySolution = SolveLix.CodeCruiser.Data.Solution;
using Contract = SolveLix.CodeCruiser.Data.Contracts.Solution;
using UiSerialization = SolveLix.CodeCruiser.Data.Serialization;
using JsonProjectSerialization = SolveLix.CodeCruiser.Data.Serialization.JsonProject;

namespace SolveLix.CodeCruiser.Services
{
    internal sealed class SolutionManager : ISolutionManager
    {
        public SolutionManager(
            IConfirmationService confirmationService,
            IOriginDatabaseSwitcher originDatabaseSwitcher,
            SolveLix.Database.Contracts.IDatabasePlatformSwitcher databasePlatformSwitcher,
            AppOptions appSettingsService)
        {
            // The context wraps the platform switcher and the confirmation service and is passed
            // to every serializer call below.
            SerializationContext = new UiSerialization.SolutionSerializationContext(databasePlatformSwitcher, confirmationService);
            this.OriginDatabaseSwitcher = originDatabaseSwitcher;
            AppSettingsService = appSettingsService;
        }

        public UiSerialization.SolutionSerializationContext SerializationContext { get; }

        private IOriginDatabaseSwitcher OriginDatabaseSwitcher { get; }

        private AppOptions AppSettingsService { get; }

        public Contract.ISolution CreateNewSolution(string name, SolveLix.Database.Contracts.Objects.IDatabaseConnectionSettings defaultConnection)
        {
            // GetOrigin runs first, and a fresh solution is created only when it returns null;
            // either way the following steps modify that same object in place.
            var origin = this.GetOrigin(defaultConnection.Platform) ?? BinarySolution.Create(SerializationContext);

            origin.Name = name;
            BinarySolution.InitModuleByDefault(origin.Module);
            BinarySolution.InitDefaultConnection(origin.Module, defaultConnection);
            BinarySolution.AddDefaultControls(origin);

            return origin;
        }

        private BinarySolution GetOrigin(SolveLix.Database.Contracts.DatabasePlatform platform)
        {
            // The origin stream is closed as soon as FromStream returns, because it is disposed at
            // the end of the using block.
            var connectionString = OriginDatabaseSwitcher.Get(platform);

            using (Stream stream = connectionString.GetOriginSolutionStream())
            {
                return SolutionSerializationBinary.FromStream(SerializationContext, stream);
            }
        }

        public Contract.ISolution Load(string solutionPath, Contract.SerializationType type)
        {
            // A null path becomes an empty string, and surrounding whitespace is removed before
            // the path is used for either format.
            solutionPath = (solutionPath ?? string.Empty).Trim();

            BinarySolution solution;
            switch (type)
            {
                case Contract.SerializationType.Json:
                    solution = JsonProjectSerialization.SolutionSerializationJsonProject.Load(SerializationContext, solutionPath);
                    break;
                case Contract.SerializationType.Binary:
                    // Only the binary format checks the extension, ignoring case: "a.CCSX" passes,
                    // while "a.json" throws before any read.
                    if (!Path.GetExtension(solutionPath).Equals(".ccsx", StringComparison.InvariantCultureIgnoreCase))
                    {
                        throw new ApplicationException("Wrong solution file extension");
                    }

                    solution = SolutionSerializationBinary.Load(SerializationContext, solutionPath);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            // With EditSystemObjects on, the solution is returned as stored and no origin is
            // looked up, so an unsupported platform raises no error on this path.
            if (AppSettingsService.EditSystemObjects)
            {
                return solution;
            }

            // Solutions without a default connection skip the origin merge entirely.
            if (solution.Module.DefaultConnection != null)
            {
                var origin = GetOrigin(solution.Module.DefaultConnection.Settings.Platform);

                if (origin == null)
                {
                    throw new ApplicationException("The Platform hasn't supported. Can't find origin configuration");
                }

                BinarySolution.HandleBackCompatibilityOrigin(solution, origin);
            }

            return solution;
        }

        public void Save(Contract.ISolution solution, string solutionPath,
            Contract.SerializationType type, string migrationPath)
        {
            // Saving is delegated wholly to the solution object, and the manager adds no checks of
            // its own.
            solution.Save(solutionPath, type, migrationPath);
        }
    }
}
