/*
 * The splash gets its view model only on Loaded, so its bindings stay empty until the window has
 * loaded.
 */
using SolveLix.CodeCruiser.Windows.v2.WpfSplashScreen.ViewModels;
using System.Windows;

namespace SolveLix.CodeCruiser.Windows.v2.WpfSplashScreen.Views
{
    public partial class Splash
    {
        public Splash()
        {
            InitializeComponent();
            Loaded += (_, _) => SplashLoaded();
        }

        private void SplashLoaded()
        {
            DataContext = new SplashViewModel();
        }
    }
}
