/*
 * Backs the dialog shown after an export that produced a preview. The constructor copies the
 * preview address, a formatted expiry time, and the module's admin login and password into
 * read-only strings. Pressed returns true for an Ok result, and for a Custom1 result it opens the
 * preview address through the shell and returns false.
 */
using System;
using System.Diagnostics;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public sealed class PreviewResultDialogViewModel: StandardDialogContentViewModel
    {
        public PreviewResultDialogViewModel(Solution? solution, IExportResult exportResult, ICodeCruiserDialogCommands commands)
            : base(new IDialogCommand[] { commands.OpenInBrowser, commands.Close }, commands.Close, commands.Close, false)
        {
            PreviewUrl = exportResult.PreviewUrl.ToString();
            // The F format specifier gives the current culture's full date and long time pattern.
            // When the export reports no expiry, the text reads N/A instead.
            PreviewExpires = exportResult.PreviewExpires != null ? $"{exportResult.PreviewExpires:F}" : "N/A";
            Login = solution.Module.AdminLogin;
            Password = solution.Module.AdminPassword;
        }

        public string PreviewUrl { get; }

        public string PreviewExpires { get; }

        public string Login { get; }

        public string Password { get; }

        public override bool Pressed(IDialogCommand command)
        {
            switch (command.Result)
            {
                case DialogResult.Ok:
                    return true;
                // UseShellExecute has to be set because .NET Core and later default it to false,
                // and then the address would be started as an executable file. Every result other
                // than Ok or Custom1 reaches the default branch and throws NotSupportedException.
                case DialogResult.Custom1:
                    // Through the shell, so the URL opens in the default browser.
                    Process.Start(new ProcessStartInfo(PreviewUrl) { UseShellExecute = true });
                    return false;
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
