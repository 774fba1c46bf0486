/*
 * Abstract base for file patchers: subclasses decide which files they support, extract a patch
 * from a project file compared with its origin file, and apply a patch. Save and Load give them a
 * JSON round trip of any patch object through Newtonsoft.Json.
 */
using System.IO;
using DirectoryChangeTracker.Logging;
using DirectoryChangeTracker.Utils;
using Newtonsoft.Json;

namespace DirectoryChangeTracker.FilePatchers
{
    /// <summary>
    /// Base of the patchers; patch files are stored as indented JSON.
    /// </summary>
    public abstract class BaseFilePatcher : IFilePatcher
    {
        public abstract bool Supported(string file);

        public abstract bool? ExtractPatch(string projectFile, string originFile, string patchFile);

        public abstract bool ApplyPatch(IFileChangeTrackerLogger logger, string projectFile, string patchFile);

        protected static void Save<T>(string patchFile, T patch)
        {
            // Creates the patch file's folder first, so that writing to a new path does not fail.
            PathHelper.CreateDirectory(Path.GetDirectoryName(patchFile));
            File.WriteAllText(patchFile, JsonConvert.SerializeObject(patch, Formatting.Indented));
        }

        protected static T Load<T>(string patchFile)
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(patchFile));
        }
    }
}
