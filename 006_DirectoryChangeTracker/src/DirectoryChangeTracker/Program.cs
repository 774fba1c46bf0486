/*
 * Command-line entry point. It parses /name:value arguments into a dictionary and makes sure the
 * project, origin and changes directories exist. It then runs either the extract or the apply
 * changes manager with a FileComparer, a console logger and the default patchers. Every exception,
 * from a malformed or missing argument to a failure inside a manager, is caught and printed in
 * red, so Main returns normally.
 */
namespace DirectoryChangeTracker
{
    using System;
    using DirectoryChangeTracker.ChangesManagers;
    using DirectoryChangeTracker.Logging;
    using DirectoryChangeTracker.StringArgs;
    using DirectoryChangeTracker.Utils;
    using System.IO;

    internal class Program
    {
        private static void Main(string[] args)
        {
            try
            {
                // Duplicate names make ToDictionary throw, and a required key missing from the
                // indexers below throws KeyNotFoundException; both end in the catch.
                var progParams = ParameterParser.Instance.ReadParamsToDict(args);
                string projectPath = progParams[Params.ProjectPath].Value;
                string changesPath = progParams[Params.ChangesPath].Value;
                string originPath = progParams[Params.OriginPath].Value;
                // Optional lists are semicolon-separated, so /excludedFolders:bin;obj gives bin
                // and obj; when the argument is absent an empty array is used.
                string[] excludedFolders = progParams.TryGetValue(Params.ExcludedFolders, out var folder) ? folder.Value.Split(';') : Array.Empty<string>();
                string[] excludedExtensions = progParams.TryGetValue(Params.ExcludedExtensions, out var extension) ? extension.Value.Split(';') : Array.Empty<string>();
                string[] excludedFiles = progParams.TryGetValue(Params.ExcludedFiles, out var file) ? file.Value.Split(';') : Array.Empty<string>();

                DirectoryChangeTracker.Utils.PathHelper.CreateDirectory(projectPath);
                DirectoryChangeTracker.Utils.PathHelper.CreateDirectory(originPath);
                DirectoryChangeTracker.Utils.PathHelper.CreateDirectory(changesPath);

                string mode = progParams[Params.Mode].Value;
                // Mode matching ignores case. On failure only a message is printed, and
                // trackerMode keeps the default value that TryParse assigns.
                if (!Enum.TryParse(mode, true, out Mode trackerMode))
                {
                    ConsoleHelper.WriteLine($"Unknown mode: {mode}. Use values ExtractChanges or ApplyChanges", ConsoleColor.Red);
                }

                switch (trackerMode)
                {
                    case Mode.ExtractChanges:
                        ExtractChangesManager extractManager = new ExtractChangesManager(new FileComparer(), new ConsoleFileChangeTrackerLogger(), null, DefaultFilePatchers.Patchers);
                        extractManager.Run(projectPath, changesPath, originPath, excludedFolders, excludedExtensions, excludedFiles);
                        break;
                    // Apply mode takes no exclusion lists; only extract mode filters by them.
                    case Mode.ApplyChanges:
                        ApplyChangesManager applyFilesManager = new ApplyChangesManager(new FileComparer(), new ConsoleFileChangeTrackerLogger(), DefaultFilePatchers.Patchers);
                        applyFilesManager.Run(projectPath, changesPath, originPath);
                        break;
                    case Mode.None:
                    default:
                        throw new NotImplementedException($"Not implemented tracker mode {trackerMode}");
                }
            }
            catch (Exception e)
            {
                ConsoleHelper.WriteLine($"Exception occured:{e.Message}", ConsoleColor.Red);
            }
        }

        /// <summary>
        /// Names are matched with exact case: the regex accepts /ProjectPath:x, but the dictionary
        /// lookup for projectPath would then fail.
        /// </summary>
        public static class Params
        {
            public const string ProjectPath = "projectPath";
            public const string ChangesPath = "changesPath";
            public const string OriginPath = "originPath";

            public const string Mode = "mode";

            public const string ExcludedFolders = "excludedFolders";
            public const string ExcludedExtensions = "excludedExtensions";
            public const string ExcludedFiles = "excludedFiles";
        }
    }
}
