namespace BusinessFramework.Client.Contracts.Services
{
    using System;
    using BusinessFramework.Contracts.Actions;
    using VelveLia.Extensions.DependencyInjection;

    /// <summary>
    /// Scoped, so each dependency scope resolves its own instance. Both Run overloads take the
    /// server call as a delegate, so the service decides when it runs.
    /// </summary>
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface IServerActionRunService
    {
        /// <summary>
        /// Выполнить действие над сервером, дождаться ответа.
        /// </summary>
        DomainActionResult Run(Func<DomainActionResult> action, string waitMessage, string caption = null, bool skipInfoMessage = false);

        /// <summary>
        /// Выполнить действие над сервером, дождаться ответа.
        /// </summary>
        DomainActionResult<T> Run<T>(Func<DomainActionResult<T>> action, string waitMessage, string caption = null, bool skipInfoMessage = false);
    }
}
