/*
 * Code-behind for the preview result dialog view: it loads its XAML and opens clicked hyperlinks
 * outside the application.
 */
using System.Diagnostics;
using System.Windows.Navigation;
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views
{
    public partial class PreviewResultDialogView : BaseUserControl
    {
        public PreviewResultDialogView()
        {
            InitializeComponent();
        }

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // UseShellExecute hands the URI to the shell, which opens it with the default handler
            // for its scheme rather than trying to run it as an executable.
            Process.Start(new ProcessStartInfo(e.Uri.ToString()) { UseShellExecute = true });
        }
    }
}
