/*
 * Code-behind for the resource manager dialog view, which only loads its XAML-defined layout.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views
{
    public partial class ResourceManagerDialogView : BaseUserControl
    {
        public ResourceManagerDialogView()
        {
            InitializeComponent();
        }
    }
}
