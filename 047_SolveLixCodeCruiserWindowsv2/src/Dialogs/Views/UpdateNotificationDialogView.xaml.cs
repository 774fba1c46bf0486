/*
 * Code-behind for an update notification dialog view whose constructor only loads its XAML-defined
 * layout.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views
{
    public partial class UpdateNotificationDialogView : BaseUserControl
    {
        public UpdateNotificationDialogView()
        {
            InitializeComponent();
        }
    }
}
