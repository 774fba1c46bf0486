/*
 * Splash-screen data taken from this assembly's version. If the version is missing, both strings
 * stay empty.
 */
using System;

namespace SolveLix.CodeCruiser.Windows.v2.WpfSplashScreen.ViewModels
{
    public class SplashViewModel
    {
        public string Version { get; } = string.Empty;
        public string BuildNumber { get; } = string.Empty;

        public SplashViewModel()
        {
            var version = GetType().Assembly.GetName().Version;
            if (version is null)
            {
                return;
            }

            int fieldCount = 3;
            if (version.Build == 0)
            {
                fieldCount = 2;
            }

            Version = version.ToString(fieldCount);
            BuildNumber = version.Revision.ToString();
        }

        public string CurrentYear
        {
            get
            {
                // Read from the local clock on each access.
                return DateTime.Now.Year.ToString();
            }
        }
    }
}
