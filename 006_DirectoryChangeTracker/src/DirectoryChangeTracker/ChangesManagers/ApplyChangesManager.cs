/*
 * Rebuilds files in a project folder from a changes folder, using a folder of freshly generated
 * origin files as the second input. Run walks every file under the changes folder and skips
 * .cc-base/.cc-origin companions. It builds a ChangesPack that maps each entry to its origin,
 * saved base and project paths. Entries ending in .cc-patch are replayed by the first matching
 * registered patcher onto a copy of the origin file. Every other entry goes to
 * ApplyFullFileChange, which copies, three-way merges or keeps the generated file depending on
 * which of base, changes and origin exist and match.
 */
using DirectoryChangeTracker.FilePatchers;
using DirectoryChangeTracker.Logging;
using DirectoryChangeTracker.Merging;
using DirectoryChangeTracker.Utils;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DirectoryChangeTracker.ChangesManagers
{
    /// <summary>
    /// Consumes the layout that ExtractChangesManager writes: a changed file is stored whole next
    /// to its X.cc-base.ext ancestor, stored whole with no base, or stored as X.ext.cc-patch.
    /// </summary>
    public sealed class ApplyChangesManager : BaseChangesManager
    {
        public ApplyChangesManager(IFileComparer comparer, IFileChangeTrackerLogger logger, params IFilePatcher[] patchers)
            : base(comparer, logger, patchers)
        {
        }

        /// <summary>
        /// Returns true once every entry has been handled. Missing origins, missing patchers and
        /// failed merges are logged and the run goes on, but exceptions thrown by file operations
        /// or patchers are not caught here and end the run.
        /// </summary>
        public bool Run(string projectPath, string changesPath, string originPath)
        {
            // The query is lazy, so directories are read as the loop advances. Each item carries
            // the path relative to changesPath plus the absolute path.
            IEnumerable<FileItem> changesFiles = from f in Directory.EnumerateFiles(changesPath, "*", SearchOption.AllDirectories)
                                                 select new FileItem(changesPath.EvaluateRelativePath(f), f);
            foreach (FileItem changesFile in changesFiles)
            {
                // Base and origin companions are inputs to other entries, not changes of their
                // own. Files named X.ext.cc-patch do not match this check and go on below.
                if (IsChangeTrackerFile(changesFile.Absolute)) continue;
                var changesPack = new ChangesPack(changesFile, originPath, projectPath);
                // Removes any project copy and its base/origin companions before the branches
                // below decide what to write. The branches that only log and continue write
                // nothing back.
                PathHelper.SafetyDeleteFile(changesPack.ProjectFile);
                PathHelper.SafetyDeleteFile(changesPack.ProjectBaseFile);
                PathHelper.SafetyDeleteFile(changesPack.ProjectOriginFile);
                if (changesPack.IsPatch)
                {
                    // Without the origin there is nothing to patch onto, so the entry is logged
                    // and skipped.
                    if (!changesPack.ExistsOriginFile)
                    {
                        // Rebuilds the intended target path for the message only, e.g.
                        // 'Res\Strings.resx.cc-patch' gives 'Res\Strings.resx', with leading
                        // separators trimmed.
                        string patchTargetName = Path.GetFileNameWithoutExtension(changesFile.Relative) ?? string.Empty;
                        string expectedProjectFile = Path.Combine(Path.GetDirectoryName(changesFile.Relative) ?? string.Empty, patchTargetName)
                            .TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                        // ExistsProjectFile checks the disk on each read, so it sees the state
                        // after the deletions above. The severity is Error if the project file is
                        // still present and Warning if it is gone.
                        LogSeverity severity = changesPack.ExistsProjectFile ? LogSeverity.Error : LogSeverity.Warning;
                        string reason = changesPack.ExistsProjectFile
                            ? $"Origin missing for patch '{changesFile.Relative}' (target '{expectedProjectFile}' exists in export — patch cannot be applied)."
                            : $"Origin missing for patch '{changesFile.Relative}' (target project file '{expectedProjectFile}' was never generated — export/template issue).";
                        Logger.Write(severity, reason);
                        continue;
                    }
                    string patchTargetNameForPatch = Path.GetFileNameWithoutExtension(changesFile.Relative) ?? string.Empty;
                    // Patchers are matched on the bare target file name, e.g. 'Strings.resx',
                    // without its folder, and the first one in registration order wins.
                    var patcher = Patchers.FirstOrDefault(p => p.Supported(patchTargetNameForPatch));
                    if (patcher == null)
                    {
                        Logger.Write(LogSeverity.Error,
                            $"Can't find patcher for patch '{changesFile.Relative}' (patch target file name '{patchTargetNameForPatch}'; registered patchers: {Patchers.Length}). " +
                            "Restore origin without applying patch.");
                        // With no patcher the generated file is restored unchanged and the patch
                        // is not used.
                        File.Copy(changesPack.OriginFile, changesPack.ProjectFile, true);
                        continue;
                    }
                    // The origin is copied first so the patcher works on the freshly generated
                    // file at the project path rather than on an older project copy.
                    File.Copy(changesPack.OriginFile, changesPack.ProjectFile, true);
                    patcher.ApplyPatch(Logger, changesPack.ProjectFile, changesPack.ChangesFile);
                    Logger.Write(LogSeverity.Information, $"Patch '{changesFile.Relative}' applied");
                    continue;
                }

                // Any entry that is not a patch takes the full-file path, whether or not a
                // .cc-base exists for it.
                ApplyFullFileChange(changesFile.Relative, changesPack);
            }
            return true;
        }

        /// <summary>
        /// Chooses the project file's content from three inputs: ChangesFile (the saved edit),
        /// ChangesBaseFile (the origin version stored beside it at extraction, if any) and
        /// OriginFile (the newly generated version). A true result from Comparer.Compare is read as
        /// a match, as in ExtractChangesManager.
        /// </summary>
        private void ApplyFullFileChange(string relative, ChangesPack changesPack)
        {
            // Parent folders are created because subfolders present in the changes tree may not
            // exist in the project yet.
            string projectDirectory = Path.GetDirectoryName(changesPack.ProjectFile);
            if (!string.IsNullOrEmpty(projectDirectory))
            {
                PathHelper.CreateDirectory(projectDirectory);
            }

            // No base means the entry was stored whole with no ancestor, as extraction does for
            // files that existed only in the project.
            if (!changesPack.ExistsChangesBaseFile)
            {
                // The generator now also produces this file with different content, and there is
                // no ancestor to merge against.
                if (changesPack.ExistsOriginFile && !Comparer.Compare(changesPack.ChangesFile, changesPack.OriginFile))
                {
                    // A generated NotImplementedException stub loses to a saved file that no
                    // longer throws it. Otherwise the generated file wins with a warning.
                    if (PreferCustomizedStubReplacement(changesPack.OriginFile, changesPack.ChangesFile))
                    {
                        File.Copy(changesPack.ChangesFile, changesPack.ProjectFile, true);
                        Logger.Write(LogSeverity.Information, $"File '{relative}' copied (custom replacement of a generated NotImplementedException stub).");
                        return;
                    }
                    File.Copy(changesPack.OriginFile, changesPack.ProjectFile, true);
                    Logger.Write(LogSeverity.Warning, $"File '{relative}' was added in Sources and also generated by Designer; keeping the generated file.");
                    return;
                }
                // The origin is absent or identical to the saved file, so the saved file is used.
                File.Copy(changesPack.ChangesFile, changesPack.ProjectFile, true);
                Logger.Write(LogSeverity.Information, $"File '{relative}' copied");
                return;
            }

            // The origin is missing, or it still equals the base, meaning the generator has not
            // changed this file since extraction. In that case the saved edit is taken as is.
            if (!changesPack.ExistsOriginFile || Comparer.Compare(changesPack.OriginFile, changesPack.ChangesBaseFile))
            {
                File.Copy(changesPack.ChangesFile, changesPack.ProjectFile, true);
                Logger.Write(LogSeverity.Information, $"File '{relative}' copied");
                if (!changesPack.ExistsOriginFile)
                {
                    Logger.Write(LogSeverity.Warning, $"Can't find origin file '{relative}'");
                }
                return;
            }

            // The generated and saved versions already match, so copying either gives the same
            // result.
            if (Comparer.Compare(changesPack.ChangesFile, changesPack.OriginFile))
            {
                File.Copy(changesPack.ChangesFile, changesPack.ProjectFile, true);
                Logger.Write(LogSeverity.Information, $"File '{relative}' copied");
                return;
            }

            // Both sides moved away from the base, so base, saved edit and origin go to a
            // three-way merge with ProjectFile as the output path. On failure, mergeFailure
            // carries the reason quoted in the messages below.
            string mergeFailure;
            if (ThreeWayTextMerge.TryMergeFiles(
                changesPack.ChangesBaseFile,
                changesPack.ChangesFile,
                changesPack.OriginFile,
                changesPack.ProjectFile,
                out mergeFailure))
            {
                Logger.Write(LogSeverity.Information, $"File '{relative}' merged");
                return;
            }

            // Last resort fallback: the generated side is still the original designer stub while
            // the user-provided file in Sources got customized. Prefer the customized file in that
            // case; otherwise prefer the generated file and warn.
            if (PreferCustomizedStubReplacement(changesPack.OriginFile, changesPack.ChangesFile))
            {
                File.Copy(changesPack.ChangesFile, changesPack.ProjectFile, true);
                Logger.Write(
                    LogSeverity.Information,
                    $"File '{relative}' copied (could not merge '{mergeFailure}'; keeping customized replacement of a generated NotImplementedException stub).");
                return;
            }

            // Neither the merge nor the stub rule applied, so the generated file becomes the
            // project file. The saved edit stays in the changes folder.
            File.Copy(changesPack.OriginFile, changesPack.ProjectFile, true);
            Logger.Write(
                LogSeverity.Warning,
                $"Could not merge Sources edits with Designer changes for '{relative}' ({mergeFailure}). Keeping the generated file.");
        }

        /// <summary>
        /// Returns true only when both paths are non-empty, both files exist, the origin text
        /// contains a NotImplementedException throw and the changes text does not. E.g. an origin
        /// 'void Run() { throw new NotImplementedException(); }' against a changes file whose Run
        /// has a real body gives true. If both still throw, the result is false.
        /// </summary>
        private static bool PreferCustomizedStubReplacement(string originFile, string changesFile)
        {
            if (string.IsNullOrEmpty(originFile) || string.IsNullOrEmpty(changesFile) ||
                !File.Exists(originFile) || !File.Exists(changesFile))
            {
                return false;
            }

            string originText = File.ReadAllText(originFile);
            string changesText = File.ReadAllText(changesFile);
            return ContainsNotImplementedStubThrow(originText) && !ContainsNotImplementedStubThrow(changesText);
        }

        private static bool ContainsNotImplementedStubThrow(string text)
        {
            return text.IndexOf("throw new NotImplementedException()", System.StringComparison.Ordinal) >= 0
                || text.IndexOf("throw new System.NotImplementedException()", System.StringComparison.Ordinal) >= 0;
        }

        /// <summary>
        /// True only for an extension exactly equal to '.csproj'. The comparison is case-sensitive,
        /// so 'App.CSPROJ' gives false.
        /// </summary>
        private bool IsFileTypeUnacceptable(string path)
        {
            string[] notAcceptableTypesArray = { ".csproj" };
            string fileExtension = Path.GetExtension(path);

            return notAcceptableTypesArray.Contains(fileExtension);
        }

        #region Nested type: ChangesPack

        /// <summary>
        /// Path bundle for one changes-folder entry: where its origin, saved base and project
        /// copies live, plus the companion names in the project folder. Paths are fixed at
        /// construction, and each Exists property queries the disk on every read.
        /// </summary>
        public sealed class ChangesPack
        {
            public ChangesPack(FileItem changesFile, string originPath, string projectPath)
            {
                ChangesFile = changesFile.Absolute;
                string relative = changesFile.Relative;
                string extension = Path.GetExtension(relative);
                // For a patch, the trailing .cc-patch is stripped, e.g. 'UI\Strings.resx.cc-patch'
                // becomes 'UI\Strings.resx'. All the paths below are built from that target name.
                IsPatch = extension == PatchExtension;
                if (IsPatch)
                {
                    relative = Path.Combine(Path.GetDirectoryName(changesFile.Relative), Path.GetFileNameWithoutExtension(changesFile.Relative));
                }
                OriginFile = originPath.EvaluateAbsolutePath(relative);
                // The base name is formed in the changes file's folder by inserting .cc-base
                // before the extension. For example, 'Form.cs' gives 'Form.cc-base.cs', and
                // 'Strings.resx' from a patch gives 'Strings.cc-base.resx'.
                ChangesBaseFile = GetBaseFileName(Path.GetDirectoryName(changesFile.Absolute).EvaluateAbsolutePath(Path.GetFileName(relative)));
                ProjectFile = projectPath.EvaluateAbsolutePath(relative);
                ProjectBaseFile = GetBaseFileName(ProjectFile);
                // Run uses ProjectBaseFile and ProjectOriginFile to delete leftover companions
                // from the project folder.
                ProjectOriginFile = GetOriginFileName(ProjectFile);
            }

            public bool IsPatch
            {
                get;
                private set;
            }

            public string OriginFile
            {
                get;
                private set;
            }

            public bool ExistsOriginFile
            {
                get
                {
                    return File.Exists(OriginFile);
                }
            }

            public string ChangesFile
            {
                get;
                private set;
            }

            public bool ExistsChangesFile
            {
                get
                {
                    return File.Exists(ChangesFile);
                }
            }

            public string ChangesBaseFile
            {
                get;
                private set;
            }

            public bool ExistsChangesBaseFile
            {
                get
                {
                    return File.Exists(ChangesBaseFile);
                }
            }

            public string ProjectFile
            {
                get;
                private set;
            }

            public bool ExistsProjectFile
            {
                get
                {
                    return File.Exists(ProjectFile);
                }
            }

            public string ProjectBaseFile
            {
                get;
                private set;
            }

            public bool ExistsProjectBaseFile
            {
                get
                {
                    return File.Exists(ProjectBaseFile);
                }
            }

            public string ProjectOriginFile
            {
                get;
                private set;
            }

            public bool ExistsProjectOriginFile
            {
                get
                {
                    return File.Exists(ProjectOriginFile);
                }
            }
        }

        #endregion Nested type: ChangesPack
    }
}
