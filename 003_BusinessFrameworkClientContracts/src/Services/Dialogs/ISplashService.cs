/*
 * Shows a splash either directly or in the background, with an optional callback, and returns a
 * handler.
 */
using BusinessFramework.Contracts.Utils.Processing;

namespace BusinessFramework.Client.Contracts.Services.Dialogs;

public interface ISplashService
{
    ISplashHandler Show(ICallBack callback = null);

    ISplashHandler ShowInBackground(ICallBack callback = null);
}
