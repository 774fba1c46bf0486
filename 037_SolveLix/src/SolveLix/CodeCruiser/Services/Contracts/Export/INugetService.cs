namespace SolveLix.CodeCruiser.Services.Contracts.Export
{
    /// <summary>
    /// Performs nuget operations on projects
    /// </summary>
    public interface INugetService
    {
        /// <summary>
        /// Performs a nuget restore on a given solution
        /// </summary>
        /// <param name="solutionPath">The path to the solution</param>
        void Restore(string solutionPath);
    }
}
