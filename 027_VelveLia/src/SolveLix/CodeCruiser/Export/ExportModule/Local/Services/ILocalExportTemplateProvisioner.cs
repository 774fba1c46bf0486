/*
 * Declares the contract for preparing a template pack. Disposing the returned object ends the
 * template session.
 */
using System;
using System.Threading;
using SolveLix.Common.Logging;

namespace SolveLix.CodeCruiser.Export.ExportModule.Local.Services
{
    public interface ILocalExportTemplateProvisioner
    {
        IDisposable Acquire(RemoteTemplatePackOptions options, ITrace trace, CancellationToken cancellationToken);
    }
}
