using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Services.Contracts.Configuration
{
    /// <summary>
    /// Options of the AI assistant: the provider and model it talks to and the limits of one chat.
    /// Zero limits mean "use the built-in default".
    /// </summary>
    public sealed class AiServiceOptions
    {
        public string Provider { get; set; }

        /// <summary>Id of the selected <see cref="AiProviderDefinition"/>.</summary>
        public string ProviderProfileId { get; set; }

        public string Model { get; set; }

        /// <summary>Endpoint overriding the provider's default one.</summary>
        public string Endpoint { get; set; }

        public string CustomApiKey { get; set; }

        public string ApiVersion { get; set; }

        public string SystemPrompt { get; set; }

        /// <summary>Folder where projects created by the assistant are placed.</summary>
        public string NewProjectRoot { get; set; }

        /// <summary>Models the user has enabled in the picker.</summary>
        public List<string> EnabledModels { get; set; } = new List<string>();

        public bool GenerateAudit { get; set; }

        public bool GenerateDashboards { get; set; }

        public bool GenerateStatusEnums { get; set; }

        public bool GenerateCharts { get; set; }

        public bool GenerateEnums { get; set; }

        public int MaxTokens { get; set; }

        public int MaxToolRounds { get; set; }

        public int MaxToolContextChars { get; set; }

        public int MaxRoundContextChars { get; set; }

        public int MaxContextChars { get; set; }

        public int MaxHistoryMessages { get; set; }

        public int MaxHistoryMessageChars { get; set; }

        public decimal Creativity { get; set; }

        /// <summary>Lets the new-project wizard open a saved AI result instead of a requirements document.</summary>
        public bool AiDiagnostics { get; set; }

        /// <summary>Extension of a saved AI result file.</summary>
        public string AiFileExtension { get; set; } = ".cc-ai.zip";
    }
}
