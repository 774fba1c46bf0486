using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.Database.MySQL
{
    /// <summary>
    /// Provides the GUI for the MySQL connection settings.
    /// </summary>
    public partial class MySQLConnectionSettingsView : BaseUserControl
    {
        public MySQLConnectionSettingsView()
        {
            InitializeComponent();
        }
    }
}
