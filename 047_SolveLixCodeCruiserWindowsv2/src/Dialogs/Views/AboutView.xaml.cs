/*
 * Code-behind for an about view that, once its XAML loads, frames the component details like the
 * components list and opens changelog links outside the app.
 */
using System.Diagnostics;
using System.Windows.Navigation;
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views;

public partial class AboutView : BaseUserControl
{
    public AboutView()
    {
        InitializeComponent();

        // This runs after InitializeComponent because the named elements exist only then; copying
        // the list's brush and thickness keeps both frames matching.
        ComponentDetailsBorder.BorderBrush = ComponentsListView.BorderBrush;
        ComponentDetailsBorder.BorderThickness = ComponentsListView.BorderThickness;
    }

    private void Changelog_RequestNavigate(object sender, RequestNavigateEventArgs e)
    {
        // The shell opens the URL in the default browser.
        Process.Start(new ProcessStartInfo(e.Uri.ToString()) { UseShellExecute = true });
    }
}
