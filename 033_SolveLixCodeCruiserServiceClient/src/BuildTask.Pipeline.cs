namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects
{
    /// <summary>
    /// How the build server is asked to build: where the request comes from, how far the pipeline
    /// runs and the export settings it exports with.
    /// </summary>
    public sealed partial class BuildTask
    {
        private string _buildSource;
        private string _buildPipelineMode;
        private string _exportSettingsJson;

        /// <summary>
        /// The client that requested the build, e.g. "Desktop".
        /// </summary>
        public string BuildSource
        {
            get { return _buildSource; }
            set { SetMemberAndMarkChanged(ref _buildSource, value, "BuildSource"); }
        }

        /// <summary>
        /// How far the server runs the build, e.g. "ExportOnly".
        /// </summary>
        public string BuildPipelineMode
        {
            get { return _buildPipelineMode; }
            set { SetMemberAndMarkChanged(ref _buildPipelineMode, value, "BuildPipelineMode"); }
        }

        /// <summary>
        /// The export settings, as JSON.
        /// </summary>
        public string ExportSettingsJson
        {
            get { return _exportSettingsJson; }
            set { SetMemberAndMarkChanged(ref _exportSettingsJson, value, "ExportSettingsJson"); }
        }

        private void CopyPipelineFrom(BuildTask origin)
        {
            _buildSource = origin._buildSource;
            _buildPipelineMode = origin._buildPipelineMode;
            _exportSettingsJson = origin._exportSettingsJson;
        }
    }
}
