/*
 * Code-behind for the enum type area view, a BaseUserControl whose constructor only loads the
 * XAML.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Types
{
    /// <summary>
    ///   Interaction logic for EnumTypeAreaView.xaml
    /// </summary>
    public partial class EnumTypeAreaView : BaseUserControl
    {
        public EnumTypeAreaView()
        {
            InitializeComponent();
        }
    }
}
