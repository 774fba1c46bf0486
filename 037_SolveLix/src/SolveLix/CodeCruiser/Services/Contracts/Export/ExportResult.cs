namespace SolveLix.CodeCruiser.Services.Contracts.Export
{
    public sealed class ExportResult
    {
        public ExportResult(bool success, string exportPath, string solutionFilePath)
        {
            Success = success;
            SolutionFilePath = solutionFilePath;
            ExportPath = exportPath;
        }

        /// <summary>
        /// Canceled and Failed carry identical values, so callers can tell them apart only by
        /// reference.
        /// </summary>
        public static readonly ExportResult Canceled = new ExportResult(false, null, null);

        public static readonly ExportResult Failed = new ExportResult(false, null, null);

        /// <summary>Gets a value indicating whether export succeed.</summary>
        public bool Success { get; }

        /// <summary>Gets a full path to solution exported.</summary>
        public string SolutionFilePath { get; }

        /// <summary>Gets a full path to solution root folder exported.</summary>
        public string ExportPath { get; }
    }
}
