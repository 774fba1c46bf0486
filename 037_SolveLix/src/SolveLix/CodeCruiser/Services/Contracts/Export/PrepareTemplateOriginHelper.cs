using System.IO;

namespace SolveLix.CodeCruiser.Services.Contracts.Export
{
    /// <summary>
    /// Marks the outputs of an export that prepares the template origin, so they can be removed
    /// from the origin afterwards.
    /// </summary>
    internal static class PrepareTemplateOriginHelper
    {
        /// <summary>
        /// A folder gets a ".delete" file inside it, a file gets "&lt;name&gt;.delete" beside it.
        /// </summary>
        public static void CreateDeleteMarker(string path)
        {
            File.WriteAllText(Directory.Exists(path) ? Path.Combine(path, ".delete") : path + ".delete", string.Empty);
        }
    }
}
