/*
 * Code-behind for the import wizard's platform settings page, adding no logic beyond loading its
 * markup.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Wizards.Import
{
    /// <summary>
    /// Interaction logic for DatabasePlatformSettingsPageView.xaml
    /// </summary>
    public partial class DatabasePlatformSettingsPageView : BaseUserControl
    {
        public DatabasePlatformSettingsPageView()
        {
            // Loads the page's markup into this instance.
            InitializeComponent();
        }
    }
}
