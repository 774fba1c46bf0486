/*
 * Collects project edits into a changes folder by comparing the project tree with the origin tree.
 * Run pairs files through GetPairs, drops tracker companions and excluded folders, extensions and
 * names, and keeps files that differ or exist only in the project. It then empties the changes
 * folder, retrying while the windows service confirms, and writes each kept file. A differing file
 * is saved as a patch by the first supporting patcher, or else as a full copy with its origin
 * beside it as X.cc-base.ext. That base is what ApplyChangesManager merges against.
 */
using DirectoryChangeTracker.FilePatchers;
using DirectoryChangeTracker.Logging;
using DirectoryChangeTracker.Utils;
using SolveLix.Services.Contracts.Windows;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace DirectoryChangeTracker.ChangesManagers
{
    public sealed class ExtractChangesManager : BaseChangesManager
    {
        /// <summary>
        /// May be null; then a failed cleanup is not offered for retry.
        /// </summary>
        private readonly IWindowsService _windowsService;

        public ExtractChangesManager(IFileComparer comparer, IFileChangeTrackerLogger logger, IWindowsService windowsService, params IFilePatcher[] patchers)
            : base(comparer, logger, patchers)
        {
            _windowsService = windowsService;
        }

        public bool Run(string projectPath, string changesPath, string originPath, string[] excludedFolders, string[] excludedExtensions, string[] excludedFiles)
        {
            List<FilePair> changedFiles = new List<FilePair>();
            // Excluded folder names are joined into one case-insensitive pattern that needs a
            // backslash on both sides. For example, {'bin','obj'} gives \\(bin|obj)\\, which
            // matches 'App\bin\x.dll'. Names are inserted as regex text.
            var regex = new Regex(@"\\(" + string.Join("|", excludedFolders) + @")\\", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
            foreach (FilePair filePair in GetPairs(projectPath, originPath))
            {
                if (IsChangeTrackerFile(filePair.Relative)) continue;
                // Extension and file-name exclusions are exact, case-sensitive matches, and
                // extensions include the dot, e.g. '.user'.
                if (regex.IsMatch(filePair.Relative) ||
                    excludedExtensions.Contains(Path.GetExtension(filePair.Relative)) ||
                    excludedFiles.Contains(Path.GetFileName(filePair.Relative))) continue;
                // A Both pair is kept if the comparer reports a difference. An OnlyLeft pair is
                // new in the project and is kept. An OnlyRight pair was removed from the project,
                // so it is logged as an error and not saved.
                switch (filePair.Type)
                {
                    case FilePairType.Both:
                        if (!Comparer.Compare(filePair.Left.Absolute, filePair.Right.Absolute))
                        {
                            changedFiles.Add(filePair);
                        }
                        break;
                    case FilePairType.OnlyLeft:
                        changedFiles.Add(filePair);
                        break;
                    case FilePairType.OnlyRight:
                        Logger.Write(LogSeverity.Error, $"File '{filePair.Relative}' deleted from project, but existed in origin");
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            try
            {
                // DeleteCustomCodeFolder returns false only after the user asks to retry, so this
                // loop repeats until cleanup succeeds or throws.
                while (!DeleteCustomCodeFolder(changesPath))
                {
                }
            }
            catch
            {
                // A failed cleanup is tolerated if no files remain under changesPath. Otherwise
                // the error is rethrown before anything is written.
                if (Directory.EnumerateFiles(changesPath, "*", SearchOption.AllDirectories).Any())
                    throw;
            }
            // Makes sure the folder exists before writing, e.g. when it never existed or a file at
            // that path was deleted above.
            changesPath.CreateDirectory();
            foreach (FilePair changedFile in changedFiles)
            {
                ProcessChangedFile(changesPath, changedFile);
            }

            return true;
        }

        /// <summary>
        /// Each file is handled on its own. An exception is logged with its message alone, and the
        /// caller moves on to the next file.
        /// </summary>
        private void ProcessChangedFile(string changesPath, FilePair changedFile)
        {
            try
            {
                string newFile = changesPath.EvaluateAbsolutePath(changedFile.Relative);
                // New project files are copied whole with no base, which ApplyChangesManager
                // treats as an added file. File.Copy without overwrite throws if the target
                // exists, and that is caught below.
                if (changedFile.Type == FilePairType.OnlyLeft)
                {
                    Path.GetDirectoryName(newFile).CreateDirectory();
                    File.Copy(changedFile.Left.Absolute, newFile);
                    Logger.Write(LogSeverity.Information, $"Copied '{changedFile.Relative}'");
                    return;
                }

                // Here the patcher is chosen by the full relative path. The project file is passed
                // as the patched side and the origin as the unpatched side.
                var patcher = Patchers.FirstOrDefault(p => p.Supported(changedFile.Relative));
                if (patcher != null)
                {
                    string patchFile = GetPatchFileName(newFile);
                    bool? patchCreated = patcher.ExtractPatch(changedFile.Left.Absolute, changedFile.Right.Absolute, patchFile);
                    // A null result logs nothing, while true or false logs success or failure.
                    if (patchCreated.HasValue)
                    {
                        Logger.Write(LogSeverity.Information, $"Extracting patch for '{changedFile.Relative}'...{(patchCreated.Value ? "success" : "failed")}");
                    }
                    return;
                }

                Path.GetDirectoryName(newFile).CreateDirectory();
                File.Copy(changedFile.Left.Absolute, newFile);
                // The origin copy becomes X.cc-base.ext beside the saved file and serves as the
                // common ancestor for the three-way merge on apply.
                var baseFile = GetBaseFileName(newFile);
                File.Copy(changedFile.Right.Absolute, baseFile);
                Logger.Write(LogSeverity.Information, $"Copied '{changedFile.Relative}' with cc-base");
            }
            catch (Exception ex)
            {
                Logger.Write(LogSeverity.Error, ex.Message);
            }
        }

        /// <summary>
        /// Returns true after emptying the folder or deleting a file at that path. On failure it
        /// rethrows when there is no windows service or the user declines, and returns false when
        /// the user confirms a retry.
        /// </summary>
        private bool DeleteCustomCodeFolder(string path)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    LongPath.EmptyDirectoryRecursive(path, false);
                }
                if (File.Exists(path))
                {
                    LongPath.DeleteFile(path);
                }
                return true;
            }
            catch (Exception ex)
            {
                if (_windowsService == null)
                    throw;
                if (_windowsService.ShowConfirm($"{ex.Message}{Environment.NewLine}{Environment.NewLine}Would you like to retry operation?", "Failed to extract custom code"))
                    return false;
                throw;
            }
        }
    }
}
