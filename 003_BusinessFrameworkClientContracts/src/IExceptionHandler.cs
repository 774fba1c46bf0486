/*
 * Contract for a singleton exception handler. Callers report general failures, optionally with a
 * message, and report object update and delete failures through separate methods.
 */
using BusinessFramework.Client.Contracts.Services.Dialogs;
using VelveLia.Extensions.DependencyInjection;
using System;

namespace BusinessFramework.Client.Contracts
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface IExceptionHandler
    {
        /// <summary>
        /// Set-only, so callers assign the workspace service but cannot read it back through this
        /// contract.
        /// </summary>
        IWorkspaceService WorkspaceService { set; }

        void HandleException(Exception exc, string message);
        void HandleException(Exception exc);
        void HandleUpdateObjectException(Exception exc);
        void HandleDeleteObjectException(Exception exc);
    }
}
