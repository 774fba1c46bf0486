/*
 * User control that registers an ImageVisibility dependency property, which defaults to Visible,
 * so the XAML hosting it can set or bind it; the code-behind only loads its markup besides.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Screen
{
    /// <summary>
    /// Interaction logic for BlockRegionPresenter.xaml
    /// </summary>
    public partial class BlockRegionPresenter : UserControl
    {
        #region Class Support Methods

        #endregion

        #region Public Properties
        /// <summary>Identifies the <see cref="ImageVisibility"/> dependency property</summary>
        public static readonly DependencyProperty ImageVisibilityProperty = DependencyProperty.Register("ImageVisibility", typeof(Visibility),
            typeof(BlockRegionPresenter),
            new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// CLR wrapper over ImageVisibilityProperty; reads and writes go through GetValue and
        /// SetValue, so bindings, styles and the registered default all apply.
        /// </summary>
        public Visibility ImageVisibility
        {
            get { return (Visibility)GetValue(ImageVisibilityProperty); }
            set { SetValue(ImageVisibilityProperty, value); }
        }

        #endregion

        #region Public Methods
        public BlockRegionPresenter()
        {
            InitializeComponent();
        }

        #endregion
    }
}
