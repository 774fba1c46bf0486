/*
 * Shows the splash window right away and returns a disposable whose Dispose closes it; the
 * start-up runner disposes it after the main window appears.
 */
using SolveLix.CodeCruiser.Windows.v2.WpfSplashScreen.Views;
using SolveLix.Services.Contracts.Utils;

namespace SolveLix.CodeCruiser.Windows.v2.WpfSplashScreen.Helpers
{
    public static class SplashHelper
    {
        public static AnonymousDisposable ShowSplashScreen()
        {
            var splashView = new Splash();
            splashView.Show();

            return new AnonymousDisposable(splashView.Close);
        }
    }
}
