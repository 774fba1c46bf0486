using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.DataObjects.Tabs
{
    /// <summary>
    /// Interaction logic for FieldsDataObjectTabView.xaml
    /// </summary>
    public partial class FieldsDataObjectTabView : BaseUserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldsDataObjectTabView"/> class.
        /// </summary>
        public FieldsDataObjectTabView()
        {
            // Builds the tab from its XAML; this class sets no DataContext of its own.
            InitializeComponent();
        }
    }
}
