using System.Collections.Generic;
using SolveLix.Data.Contracts;

namespace SolveLix.CodeCruiser.Data
{
    public static partial class ModuleTreeFolderRepair
    {
        /// <summary>
        /// Strips section mirror folders from each artifact's tree path; system artifacts of kinds
        /// that keep one stay under "System".
        /// </summary>
        private static void FlattenArtifacts<T>(IEnumerable<T> artifacts, bool keepSystemSubfolder = false) where T : ITreeItemModel
        {
            foreach (var artifact in artifacts)
            {
                artifact.RelativeTreePath = NormalizeArtifactTreePath(artifact.RelativeTreePath, artifact.IsSystem, keepSystemSubfolder);
            }
        }
    }
}
