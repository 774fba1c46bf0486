using System;

namespace BusinessFramework.Client.Contracts.Services.Dialogs;

/// <summary>
/// A shown progress dialog; disposing closes it.
/// </summary>
public interface IProgressDialogHandler : IDisposable
{
}

/// <summary>
/// A shown splash screen; disposing closes it.
/// </summary>
public interface ISplashHandler : IDisposable
{
}
