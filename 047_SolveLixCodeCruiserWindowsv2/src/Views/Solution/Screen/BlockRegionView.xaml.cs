using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Screen
{
    public partial class BlockRegionView : BaseUserControl
    {
        #region Public Properties

        #endregion

        #region Public Methods
        /// <summary>
        /// Initializes a new instance of the <see cref="BlockRegionView" /> class.
        /// </summary>
        public BlockRegionView()
        {
            // Builds the visual tree declared in the paired XAML file.
            this.InitializeComponent();
        }

        #endregion
    }
}
