using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.Database.PostgreSQL
{
    /// <summary>
    /// Provides the GUI for the PostgreSQL connection settings.
    /// </summary>
    public partial class PostgreSQLConnectionSettingsView : BaseUserControl
    {
        public PostgreSQLConnectionSettingsView()
        {
            InitializeComponent();
        }
    }
}
