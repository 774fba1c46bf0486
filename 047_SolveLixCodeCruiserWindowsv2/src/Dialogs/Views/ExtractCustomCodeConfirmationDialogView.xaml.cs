/*
 * Code-behind for the custom code extraction confirmation dialog view, which only loads its
 * XAML-defined layout.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views
{
    public partial class ExtractCustomCodeConfirmationDialogView : BaseUserControl
    {
        public ExtractCustomCodeConfirmationDialogView()
        {
            InitializeComponent();
        }
    }
}
