/*
 * Code-behind for a settings panel view whose constructor only loads its layout defined in XAML.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views.Settings
{
    /// <summary>
    /// Interaction logic for GeneralSettingsPanelView.xaml
    /// </summary>
    public partial class GeneralSettingsPanelView : BaseUserControl
    {
        public GeneralSettingsPanelView()
        {
            InitializeComponent();
        }
    }
}
