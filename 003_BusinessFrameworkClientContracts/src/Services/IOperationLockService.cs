/*
 * Contract, resolved once per dependency scope, for locking named operations within a context and
 * for running an edit action on a database object of a given key and type under a lock.
 */
namespace BusinessFramework.Client.Contracts.Services
{
    using System;
    using DataObjects;
    using VelveLia.Extensions.DependencyInjection;

    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface IOperationLockService
    {
        bool TryAquireLock(string operationName, string operationContext, out IOperationLock sysOperationLock);
        /// <summary>
        /// Takes the lock object that TryAquireLock handed out through its out parameter.
        /// </summary>
        void ReleaseLock(IOperationLock sysOperationLock);

        /// <summary>
        /// Обеспечение блокировок при редактировании объектов БД.
        /// </summary>
        bool DoWithObjectEditLock(object objectKey, Type objectType, Action editObjectAction);
        T DoWithObjectEditLock<T>(object objectKey, Type objectType, Func<T> editObjectFunc, Func<T> lockedFunc);
    }
}
