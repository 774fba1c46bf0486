using SolveLix.Windows.Controls;
using System.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.Database.MSSQL
{
    /// <summary>
    /// Provides the GUI for the Microsoft SQL Server connection settings.
    /// </summary>
    public partial class MSSQLConnectionSettingsView : BaseUserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MSSQLConnectionSettingsView"/> class.
        /// </summary>
        public MSSQLConnectionSettingsView()
        {
            // Loads the markup; its root element must stay BaseUserControl, matching this class's
            // declared base, or compilation fails.
            InitializeComponent();
        }

    }
}
