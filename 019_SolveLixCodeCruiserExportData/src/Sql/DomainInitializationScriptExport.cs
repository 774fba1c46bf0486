/*
 * Holds the inputs for the SQL script named DomainInitialization.Apply: the system objects and
 * permissions to set up, administrator login data, connection settings and the domain version. The
 * constructor stores each one as a read-only property and also precomputes the file-link fields of
 * entity objects, so users of this data need not filter SysObjects again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Security;
using SolveLix.Database.Contracts.Objects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Sql
{
    /// <summary>
    /// Encapsulates SQL script generation.
    /// </summary>
    [SqlScriptExportImportFormatAttribute]
    public sealed class DomainInitializationScriptExport : SqlNamedTextTransformExportData
    {
        #region Constructors

        /// <summary>
        /// Arguments are stored as given, with no null checks, but sysObjects must not be null
        /// because the LINQ Where call in the body throws ArgumentNullException on a null source.
        /// </summary>
        public DomainInitializationScriptExport(Version domainVersion, 
            IReadOnlyCollection<ISysObjectExport> sysObjects,
            IReadOnlyCollection<PermissionExport> permissions,
            string adminLogin, 
            string adminPassword, 
            byte[] adminPasswordHash,
            IDatabaseConnectionSettings databaseConnectionSettings)
			: base("DomainInitialization.Apply")
		{
			SysObjects = sysObjects;
            // ToArray takes a snapshot, so later changes to sysObjects are not reflected.
            FileLinksFields = SysObjects.Where(o => o.Type == SysObjectType.Entity)
                                        .SelectMany(o => o.Children)
                                        .Where(f => f.DataTypeKey == DataTypeGuids.FileLink)
                                        .ToArray();

            AdminLogin = adminLogin;
            AdminPassword = adminPassword;
            AdminPasswordHash = adminPasswordHash;
            DatabaseConnectionSettings = databaseConnectionSettings;
            Permissions = permissions;
            DomainVersion = domainVersion;
        }
        #endregion

        #region Properties


		/// <summary>
		/// Gets the SysObjects to initialize.
		/// </summary>
		public IReadOnlyCollection<ISysObjectExport> SysObjects { get; }

		/// <summary>
		/// Contains every child field of a SysObject whose Type is Entity and whose DataTypeKey
		/// equals DataTypeGuids.FileLink; fields of other object types are left out. It is filled
		/// once in the constructor and is empty, not null, when nothing matches.
		/// </summary>
		public IReadOnlyCollection<ISysFieldExport> FileLinksFields { get; }

        /// <summary>
        /// Gets the permissions to initialize.
        /// </summary>
        public IReadOnlyCollection<PermissionExport> Permissions { get; }
        public string AdminLogin { get; }
        public string AdminPassword { get; }
        public byte[] AdminPasswordHash { get; }
        public IDatabaseConnectionSettings DatabaseConnectionSettings { get; }
        public Version DomainVersion { get; }

		#endregion
	}
}
