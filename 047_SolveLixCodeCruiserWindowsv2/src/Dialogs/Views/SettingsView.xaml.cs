/*
 * Code-behind for the settings view, which only loads its XAML-defined layout.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views
{
    public partial class SettingsView : BaseUserControl
    {
        public SettingsView()
        {
            InitializeComponent();
        }
    }
}
