/*
 * Contract, tagged with the scoped lifetime, that holds the main form and offers screen change by
 * key, logout, exit with an optional exception, options and about.
 */
using System;
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services.Dialogs;

[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencyScoped)]
public interface IWorkspaceService
{
    object MainForm { get; set; }

    void GoToScreen(string screenKey);

    void Logout();

    void Exit(Exception exc = null);

    void ShowOptions();

    void ShowAbout();
}
