/*
 * Contract, tagged with the scoped lifetime, that turns an Exception into a
 * MessageDialogServiceExceptionData value.
 */
using System;
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services.Dialogs;

[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencyScoped)]
public interface IMessageDialogServiceExceptionResolver
{
    MessageDialogServiceExceptionData Resolve(Exception exc);
}
