using System.Windows.Controls;

namespace SolveLix.Windows.Controls;

/// <summary>
/// Base of the application's views; the view model comes in as the DataContext.
/// </summary>
public class BaseUserControl : UserControl
{
}
