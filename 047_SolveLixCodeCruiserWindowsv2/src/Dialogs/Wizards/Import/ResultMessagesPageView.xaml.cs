/*
 * Code-behind for the import wizard's result messages page, adding nothing beyond loading its
 * markup.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Wizards.Import
{
    /// <summary>
    /// Interaction logic for ResultMessagesPageView.xaml
    /// </summary>
    public partial class ResultMessagesPageView : BaseUserControl
    {
        public ResultMessagesPageView()
        {
            // Creates this page's elements from its markup.
            InitializeComponent();
        }
    }
}
