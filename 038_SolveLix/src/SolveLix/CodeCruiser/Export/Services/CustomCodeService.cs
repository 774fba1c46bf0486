/*
 * Moves custom code between a generated export and a saved origin copy of it, each kept under a
 * Sources subfolder. Export hands the export's Sources, the custom code folder and the origin's
 * Sources to an extract manager, along with the folder, extension and file exclusion lists. Import
 * hands the same three folders to an apply manager. CopyExportOrigin replaces the origin's Sources
 * with the export's, and CanBeExported checks that both Sources folders exist. Each run creates
 * its own logger, which forwards every manager message to the trace and keeps it, and the import
 * counts are worked out from those kept messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.Common;
using SolveLix.Common.Logging;
using SolveLix.Services.Contracts.Windows;
using UIT = DirectoryChangeTracker;
using DirectoryChangeTracker;
using DirectoryChangeTracker.ChangesManagers;
using DirectoryChangeTracker.Logging;
using VelveLia.Extensions.DependencyInjection;
using LoggerMessage = DirectoryChangeTracker.Logging.LoggerMessage;
using LogSeverity = DirectoryChangeTracker.Logging.LogSeverity;

namespace SolveLix.CodeCruiser.Export.Services;

public class CustomCodeService : ICustomCodeService
{
    private readonly IWindowsService _windowsService;
    public CustomCodeService(IWindowsService windowsService)
    {
        _windowsService = windowsService;
    }

    /// <summary>
    /// Deletes the origin's Sources folder before copying the export's Sources into that path, so
    /// files removed from the export do not remain in the origin copy.
    /// </summary>
    public void CopyExportOrigin(ITrace trace, string exportPath, string originPath)
    {
        var originSources = GetOriginSourcesPath(originPath);
        originSources.DeleteDirectory(_windowsService);
        GetSourcesPath(exportPath).CopyDirectory(originSources, true, true, false, null, true);
    }

    private static string GetSourcesPath(string exportPath)
    {
        return Path.Combine(exportPath, "Sources");
    }

    /// <summary>
    /// The origin uses the same Sources layout as the export, so one rule builds both paths; for
    /// example, origin gives origin\Sources.
    /// </summary>
    private static string GetOriginSourcesPath(string originPath)
    {
        return GetSourcesPath(originPath);
    }

    /// <summary>
    /// Wraps ImportWithReport and passes back only its non-information messages. The result is true
    /// in every case, including when customCodePath is blank and no import runs.
    /// </summary>
    public bool Import(ITrace trace, string exportPath, string originPath, string customCodePath, out string[] nonInfoMessages)
    {
        var report = ImportWithReport(trace, exportPath, originPath, customCodePath);
        nonInfoMessages = report.NonInfoMessages.ToArray();
        return true;
    }

    public CustomCodeImportReport ImportWithReport(ITrace trace, string exportPath, string originPath, string customCodePath)
    {
        // A blank custom code path means there is nothing to import, so the shared empty report is
        // returned without touching the file system.
        if (string.IsNullOrWhiteSpace(customCodePath))
            return CustomCodeImportReport.Empty;

        var logger = new TraceFileChangeTrackerLogger(trace);
        var manager = new ApplyChangesManager(new FileComparer(), logger, UIT::DefaultFilePatchers.Patchers);
        var sourcesPath = GetSourcesPath(exportPath);
        var originSources = GetOriginSourcesPath(originPath);
        
        // Counts the custom code files before the run, leaving out change-tracker companion files,
        // so the count reflects only the files the user supplied.
        var foundFiles = Directory.EnumerateFiles(customCodePath, "*", SearchOption.AllDirectories)
            .Count(file => !IsChangeTrackerFile(file));
        
        manager.Run(sourcesPath, customCodePath, originSources);
        
        // The copied and patched counts depend on the manager's information messages starting with
        // "File '" or "Patch '" (ordinal match). A different message text would make both counts
        // zero.
        var copiedFiles = logger.Messages.Count(m => m.Severity == LogSeverity.Information && m.Message.StartsWith("File '", StringComparison.Ordinal));
        var appliedPatches = logger.Messages.Count(m => m.Severity == LogSeverity.Information && m.Message.StartsWith("Patch '", StringComparison.Ordinal));
        var warnings = logger.Messages.Count(m => m.Severity == LogSeverity.Warning);
        var errors = logger.Messages.Count(m => m.Severity == LogSeverity.Error);
        var nonInfoMessages = logger.NonInfoMessages.Select(m => m.ToStringMessage()).ToArray();
        var processedFiles = copiedFiles + appliedPatches;
        // Files that were neither copied nor patched count as skipped, floored at zero. For
        // example, 10 found with 6 copies and 2 patches gives 2 skipped, while 9 processed out of
        // 8 found gives 0.
        var skippedFiles = Math.Max(0, foundFiles - processedFiles);
        
        return new CustomCodeImportReport
        {
            RootPath = customCodePath,
            FoundFiles = foundFiles,
            CopiedFiles = copiedFiles,
            AppliedPatches = appliedPatches,
            SkippedFiles = skippedFiles,
            Warnings = warnings,
            Errors = errors,
            NonInfoMessages = nonInfoMessages,
        };
    }

    /// <summary>
    /// Checks the second-to-last extension. Program.cc-base.cs becomes Program.cc-base, whose
    /// extension .cc-base matches. Program.cs becomes Program, which has no extension.
    /// </summary>
    private static bool IsChangeTrackerFile(string filePath)
    {
        var fileName = Path.GetFileNameWithoutExtension(filePath);
        var extension = Path.GetExtension(fileName);
        return string.Equals(extension, ".cc-base", StringComparison.OrdinalIgnoreCase) ||
               string.Equals(extension, ".cc-origin", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Unlike import, a blank custom code path is not screened here. The extract manager receives
    /// it as given, and its result is returned.
    /// </summary>
    public bool Export(ITrace trace, string exportPath, string originPath, string customCodePath)
    {
        var logger = new TraceFileChangeTrackerLogger(trace);
        var manager = new ExtractChangesManager(new FileComparer(), logger, _windowsService, UIT::DefaultFilePatchers.Patchers);
        var sourcesPath = GetSourcesPath(exportPath);
        var originSources = GetOriginSourcesPath(originPath);
        return manager.Run(sourcesPath, customCodePath, originSources, GetExcludedFolders(), GetExcludedExtensions(), GetExcludedFiles());
    }

    /// <summary>
    /// Each call builds a new array, so a caller that alters the list changes only its own copy.
    /// </summary>
    public string[] GetExcludedFolders()
    {
        return new[]
        {
            "bin", "obj", "TestResults", "packages", ".tmp", "node_modules", ".vs", ".idea"
        };
    }

    public string[] GetExcludedExtensions()
    {
        return new[]
        {
            ".user", ".suo", ".replaceignore", ".delete", ".log"
        };
    }

    public string[] GetExcludedFiles()
    {
        return new[]
        {
            "app.config",
            "AuditPersistence.generated.cs",
            "AuditMaps.generated.cs",
            "audit-entities.generated.ts",
        };
    }

    public bool CanBeExported(string exportPath, string originPath)
    {
        // An empty export path is rejected before any path is built. An empty origin path still
        // yields the relative folder "Sources", which is checked against the working directory.
        if (string.IsNullOrEmpty(exportPath))
            return false;

        var sourcesPath = GetSourcesPath(exportPath);
        var originSources = GetOriginSourcesPath(originPath);

        return Directory.Exists(sourcesPath) && Directory.Exists(originSources);
    }

    /// <summary>
    /// Created once per import or export run. Messages keeps every message in arrival order,
    /// NonInfoMessages keeps only warnings and errors, and each message is also written to the
    /// trace.
    /// </summary>
    public sealed class TraceFileChangeTrackerLogger(ITrace trace) : BaseFileChangeTrackerLogger
    {
        private ITrace Trace { get; } = trace;

        public List<LoggerMessage> NonInfoMessages { get; } = [];

        public List<LoggerMessage> Messages { get; } = [];
        
        public override void Write(LoggerMessage message)
        {
            Messages.Add(message);
            if (message.Severity != LogSeverity.Information)
                NonInfoMessages.Add(message);

            Trace.WriteLine(message.ToStringMessage());
        }

        /// <summary>
        /// Nothing to release: the trace belongs to the caller and is left open.
        /// </summary>
        public override void Dispose()
        {
        }
    }
}

public static class LoggerMessageExtensions
{
    /// <summary>
    /// Prefixes warnings and errors so they stand out in the trace. Any other severity throws
    /// ArgumentOutOfRangeException, which then also comes out of the logger's Write.
    /// </summary>
    public static string ToStringMessage(this LoggerMessage message)
    {
        return message.Severity switch
        {
            LogSeverity.Information => message.Message,
            LogSeverity.Warning => $"WARNING:{message.Message}",
            LogSeverity.Error => $"ERROR:{message.Message}",
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
