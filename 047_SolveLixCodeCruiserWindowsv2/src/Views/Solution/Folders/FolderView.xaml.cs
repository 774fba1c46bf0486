using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Folders
{
    /// <summary>
    /// A folder: the items it holds.
    /// </summary>
    public partial class FolderView : BaseUserControl
    {
        public FolderView()
        {
            InitializeComponent();
        }
    }
}
