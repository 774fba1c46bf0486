/*
 * Constant folder names for the source, origin and project folders of a solution project.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Solution
{
    public static class SolutionProjectFolderNames
    {
        public const string Source = "src";
        public const string Origin = ".origin";
        public const string Project = ".project";
    }
}
