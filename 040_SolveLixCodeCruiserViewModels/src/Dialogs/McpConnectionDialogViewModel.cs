/*
 * Presents a read-only snapshot of an MCP connection in an OK-only dialog, copying each field from
 * McpConnectionDetails and adding display text for the enabled flag and tool count.
 */
using SolveLix.CodeCruiser.Services.Contracts.Mcp;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    public sealed class McpConnectionDialogViewModel : StandardDialogContentViewModel
    {
        public McpConnectionDialogViewModel(IDialogCommands commands, McpConnectionDetails details) : base(commands, DialogButtons.Ok)
        {
            Enabled = details.Enabled;
            Endpoint = details.Endpoint;
            State = details.State;
            // A null message becomes an empty string; the other values are copied as given.
            StatusMessage = details.StatusMessage ?? string.Empty;
            ToolCount = details.ToolCount;
            CursorConfigJson = details.CursorConfigJson;
        }

        public bool Enabled { get; }
        public string Endpoint { get; }
        public string State { get; }
        public string StatusMessage { get; }
        public int? ToolCount { get; }
        public string CursorConfigJson { get; }

        /// <summary>
        /// The "No" text also tells the user which setting turns MCP on.
        /// </summary>
        public string EnabledText => Enabled ? "Yes" : "No (set Mcp:Enabled=true in appsettings.json)";
        /// <summary>
        /// Shows the count as text, or a dash when no count is known.
        /// </summary>
        public string ToolCountText => ToolCount?.ToString() ?? "—";
    }
}
