/*
 * Code-behind for the data query view: the constructor only loads the XAML layout into a
 * BaseUserControl.
 */
using System.Windows;
using System.Windows.Controls;
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.DataQueries;

/// <summary>
/// Interaction logic for DataQueryView.xaml
/// </summary>
public partial class DataQueryView : BaseUserControl
{
    public DataQueryView()
    {
        this.InitializeComponent();
    }
}
