/*
 * Code-behind for the global permissions view; the BaseUserControl subclass does nothing beyond
 * loading its XAML markup.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Security
{
    /// <summary>
    /// Interaction logic for GlobalPermissionsView.xaml
    /// </summary>
    public partial class GlobalPermissionsView : BaseUserControl
    {
        public GlobalPermissionsView()
        {
            InitializeComponent();
        }
    }
}
