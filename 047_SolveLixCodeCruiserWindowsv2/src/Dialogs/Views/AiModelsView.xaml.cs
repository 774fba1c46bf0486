/*
 * Code-behind for a user control that only loads its XAML-defined content and holds no other
 * logic.
 */
using System.CodeDom.Compiler;
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views
{
    public partial class AiModelsView : BaseUserControl
    {
        public AiModelsView()
        {
            InitializeComponent();
        }
    }
}
