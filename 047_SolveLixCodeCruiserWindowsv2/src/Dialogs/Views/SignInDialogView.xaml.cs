/*
 * Code-behind for a sign-in dialog view that loads its XAML layout and opens clicked hyperlinks
 * outside the application.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views
{
    public partial class SignInDialogView : BaseUserControl
    {
        public SignInDialogView()
        {
            InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // UseShellExecute lets the operating system open the URI with its default handler,
            // such as a web browser.
            Process.Start(new ProcessStartInfo(e.Uri.ToString()) { UseShellExecute = true });
        }
    }
}
