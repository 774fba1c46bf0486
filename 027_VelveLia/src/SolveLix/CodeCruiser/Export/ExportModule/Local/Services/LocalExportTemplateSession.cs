/*
 * Represents one template session. Construction saves the current CC_TEMPLATE_ROOT and points it
 * at the extracted templates. Dispose restores the saved value and, if requested, deletes the
 * session directory. The variable is process-wide, so overlapping sessions restore correctly only
 * when disposed in reverse order.
 */
using System;
using System.IO;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.ExportModule.Local.Services
{
    internal sealed class LocalExportTemplateSession : IDisposable
    {
        private readonly string _sessionRoot;
        private readonly bool _deleteAfterExport;
        private readonly string _previousTemplateRoot;
        private bool _disposed;

        public LocalExportTemplateSession(string sessionRoot, string templateRoot, bool deleteAfterExport)
        {
            _sessionRoot = sessionRoot;
            _deleteAfterExport = deleteAfterExport;
            // Captured before the overwrite. It is null when the variable was unset, and restoring
            // null removes the variable.
            _previousTemplateRoot = Environment.GetEnvironmentVariable("CC_TEMPLATE_ROOT");
            Environment.SetEnvironmentVariable("CC_TEMPLATE_ROOT", templateRoot);
        }

        public void Dispose()
        {
            // Later Dispose calls do nothing, so the variable is restored only once.
            if (_disposed)
                return;

            _disposed = true;
            Environment.SetEnvironmentVariable("CC_TEMPLATE_ROOT", _previousTemplateRoot);

            if (!_deleteAfterExport)
                return;

            try
            {
                if (!Directory.Exists(_sessionRoot))
                    return;

                LongPath.EmptyDirectoryRecursive(_sessionRoot, true);
                Directory.Delete(LongPath.ToUnicodePath(_sessionRoot), true);
            }
            catch
            {
                // Cleanup is best-effort.
            }
        }
    }
}
