using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.Windows.Dialogs;

/// <summary>
/// Shows dialogs and messages over the active window of the application, else over the dialog
/// owner (the main window once it is shown).
/// </summary>
public sealed class WindowsService : IWindowsService
{
    private readonly IEnumerable<IWindowsServiceResources> _resources;
    private readonly IServiceProvider _provider;

    /// <summary>
    /// The owner service is resolved only when a dialog opens, so the main window is not created
    /// with this service.
    /// </summary>
    public WindowsService(IEnumerable<IWindowsServiceResources> resources, IServiceProvider provider)
    {
        _resources = resources;
        _provider = provider;
    }

    public DialogResult ShowDialog(object viewModel)
    {
        var window = new DialogWindow(viewModel, _resources.SelectMany(r => r.GetResources())) { Owner = GetOwner() };
        window.ShowDialog();
        return window.Result;
    }

    public bool ShowConfirm(string message, string caption)
    {
        return MessageBox.Show(GetOwner(), message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
    }

    public void ShowMessage(string message, string caption)
    {
        MessageBox.Show(GetOwner(), message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
    }

    public void ShowWarning(string message, string caption)
    {
        MessageBox.Show(GetOwner(), message, caption, MessageBoxButton.OK, MessageBoxImage.Warning);
    }

    public void ShowError(string message, string caption = null)
    {
        MessageBox.Show(GetOwner(), message, caption ?? "Error", MessageBoxButton.OK, MessageBoxImage.Error);
    }

    private Window GetOwner()
    {
        var active = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
        if (active != null)
        {
            return active;
        }

        var owner = _provider.GetService<IDialogOwnerService>()?.DialogOwner;
        return owner is { IsVisible: true } ? owner : null;
    }
}
