/*
 * Code-behind for the relation dialog view, which only loads its XAML-defined layout.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views
{
    public partial class RelationDialogView : BaseUserControl
    {
        public RelationDialogView()
        {
            InitializeComponent();
        }
    }
}
