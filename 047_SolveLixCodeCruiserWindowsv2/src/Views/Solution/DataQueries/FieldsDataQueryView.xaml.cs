/*
 * Code-behind for the fields data query view, whose expression-bodied constructor only loads its
 * XAML layout.
 */
using System.Windows.Controls;
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.DataQueries;

/// <summary>
/// Interaction logic for FieldsDataQueryView.xaml
/// </summary>
public partial class FieldsDataQueryView : BaseUserControl
{
    public FieldsDataQueryView() => this.InitializeComponent();
}
