using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.Database.Oracle
{
    /// <summary>
    /// Provides the GUI for the Oracle connection settings.
    /// </summary>
    public partial class OracleConnectionSettingsView : BaseUserControl
    {
        public OracleConnectionSettingsView()
        {
            InitializeComponent();
        }
    }
}
