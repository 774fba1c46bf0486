/*
 * Supplies minimal implementations of the export contracts for the local module. The settings type
 * throws NotSupportedException on every get or set of Login, Password and Preview, and the result
 * type reports no preview URL or expiry.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.ExportModule.Contracts;

namespace SolveLix.CodeCruiser.Export.ExportModule
{
    internal sealed class LocalExportModuleSettings : IExportModuleSettings
    {
        public string Login
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public string Password
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public bool Preview
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }
    }

    /// <summary>
    /// Returned for a successful local export. Both members always report null.
    /// </summary>
    internal sealed class LocalExportResult : IExportResult
    {
        public Uri PreviewUrl
        {
            get { return null; }
        }

        public DateTime? PreviewExpires
        {
            get { return null; }
        }
    }
}
