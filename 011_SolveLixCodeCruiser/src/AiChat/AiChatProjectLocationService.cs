/*
 * Chooses the folder where new projects are created and saves the user's choice to the user
 * appsettings file through AiSettingsFileStore. It also keeps that folder at the front of the MCP
 * allowed project roots. The constructor lets a saved root override the configured one.
 * GetEffectiveProjectRoot falls back to a CodeCruiserProjects folder under the user's Personal
 * folder, and creates and registers whichever root it returns on every call. Both options objects
 * are shared instances and are changed in place.
 */
using System;
using System.IO;

using SolveLix.CodeCruiser.Mcp;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.CodeCruiser.Services.Contracts.Environment;

namespace SolveLix.CodeCruiser.AiChat;

internal sealed class AiChatProjectLocationService : IAiChatProjectLocationService
{
    private readonly McpOptions _mcpOptions;
    private readonly AiServiceOptions _aiOptions;
    private readonly IEnvironmentService _environmentService;

    public AiChatProjectLocationService(
        McpOptions mcpOptions,
        AiServiceOptions aiOptions,
        IEnvironmentService environmentService)
    {
        _mcpOptions = mcpOptions;
        _aiOptions = aiOptions;
        _environmentService = environmentService;

        // A saved, non-blank root replaces the value from options. A blank saved value leaves the
        // configured option as it is.
        var savedRoot = AiSettingsFileStore.TryReadNewProjectRoot(_environmentService.UserAppsettingsFilePath);
        if (!string.IsNullOrWhiteSpace(savedRoot))
        {
            _aiOptions.NewProjectRoot = savedRoot;
        }

        if (!string.IsNullOrWhiteSpace(_aiOptions.NewProjectRoot))
        {
            RegisterAllowedRoot(_aiOptions.NewProjectRoot);
        }
    }

    public string? SelectedProjectRoot => _aiOptions.NewProjectRoot;

    /// <summary>
    /// Each call has side effects: it creates the directory and re-registers it as the first
    /// allowed root. It throws if the path is invalid or cannot be created. A relative configured
    /// path resolves against the process's current directory.
    /// </summary>
    public string GetEffectiveProjectRoot()
    {
        if (!string.IsNullOrWhiteSpace(_aiOptions.NewProjectRoot))
        {
            var configured = Path.GetFullPath(_aiOptions.NewProjectRoot.Trim());
            Directory.CreateDirectory(configured);
            RegisterAllowedRoot(configured);
            return configured;
        }

        var defaultRoot = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            "CodeCruiserProjects");
        Directory.CreateDirectory(defaultRoot);
        RegisterAllowedRoot(defaultRoot);
        return defaultRoot;
    }

    public string? ResolveProjectPath(string? projectName)
    {
        if (string.IsNullOrWhiteSpace(projectName))
        {
            return null;
        }

        var root = GetEffectiveProjectRoot();
        // The name is trimmed and ".project" is appended unless it is already there
        // (case-insensitive). For example, "Shop" becomes "<root>/Shop.project", while
        // "Shop.PROJECT" is kept as written.
        var candidate = Path.Combine(root, projectName.Trim());
        if (!candidate.EndsWith(".project", StringComparison.OrdinalIgnoreCase))
        {
            candidate += ".project";
        }

        RegisterAllowedRoot(root);
        return Path.GetFullPath(candidate);
    }

    public void SetSelectedProjectRoot(string? folderPath)
    {
        // A blank path clears both the in-memory option and the saved file, so
        // GetEffectiveProjectRoot returns to the default folder.
        if (string.IsNullOrWhiteSpace(folderPath))
        {
            _aiOptions.NewProjectRoot = null;
            AiSettingsFileStore.SaveNewProjectRoot(_environmentService.UserAppsettingsFilePath, null);
            return;
        }

        var full = Path.GetFullPath(folderPath.Trim());
        // The folder is created before anything is saved, so a path that cannot be created throws
        // without changing the option or the file.
        Directory.CreateDirectory(full);
        _aiOptions.NewProjectRoot = full;
        RegisterAllowedRoot(full);
        AiSettingsFileStore.SaveNewProjectRoot(_environmentService.UserAppsettingsFilePath, full);
    }

    public bool TryEnsureWritableRoot(out string? errorMessage)
    {
        errorMessage = null;
        try
        {
            var root = GetEffectiveProjectRoot();
            Directory.CreateDirectory(root);
            // A probe file is written and deleted to prove write access. Any exception along the
            // way becomes the returned message instead of propagating.
            var probe = Path.Combine(root, ".cc-write-test");
            File.WriteAllText(probe, "ok");
            File.Delete(probe);
            return true;
        }
        catch (Exception ex)
        {
            errorMessage = "Cannot write to the configured new-project folder. "
                + "Choose another folder in Settings (AI Chat section). " + ex.Message;
            return false;
        }
    }

    private void RegisterAllowedRoot(string folderPath)
    {
        if (string.IsNullOrWhiteSpace(folderPath))
        {
            return;
        }

        var full = Path.GetFullPath(folderPath.Trim());
        // Every entry that normalizes to the same full path (ignoring case) is removed. The loop
        // walks backward so RemoveAt does not skip entries. Blank entries are left untouched.
        for (var i = _mcpOptions.AllowedProjectRoots.Count - 1; i >= 0; i--)
        {
            var existing = _mcpOptions.AllowedProjectRoots[i];
            if (string.IsNullOrWhiteSpace(existing))
            {
                continue;
            }

            var normalized = Path.GetFullPath(existing.Trim());
            if (string.Equals(normalized, full, StringComparison.OrdinalIgnoreCase))
            {
                _mcpOptions.AllowedProjectRoots.RemoveAt(i);
            }
        }

        // Inserting at index 0 keeps one copy of each root, with the most recently registered one
        // first.
        _mcpOptions.AllowedProjectRoots.Insert(0, full);
    }
}
