/*
 * Indexes the tools of every registered group by exact, case-sensitive tool name. FindGroup uses
 * this index to route a call to its group, and BuildToolCatalog uses it to list every definition.
 */
using System.Text.Json;
using SolveLix.CodeCruiser.Mcp.Tools;

namespace SolveLix.CodeCruiser.Mcp;

/// <summary>
/// Every tool of the registered tool groups, by name.
/// </summary>
internal sealed class CodeCruiserMcpToolRegistry
{
    private readonly Dictionary<string, (IMcpToolGroup Group, McpToolDefinition Definition)> _tools = new(StringComparer.Ordinal);

    public CodeCruiserMcpToolRegistry(IEnumerable<IMcpToolGroup> groups)
    {
        foreach (var group in groups)
        {
            foreach (var definition in group.GetDefinitions())
            {
                // A later group defining the same tool name overwrites the earlier entry.
                _tools[definition.Name] = (group, definition);
            }
        }
    }

    public IEnumerable<McpToolDefinition> GetAllDefinitions() => _tools.Values.Select(t => t.Definition);

    public object[] BuildToolCatalog() =>
        GetAllDefinitions()
            .Select(d => (object)new
            {
                name = d.Name,
                description = d.Description,
                inputSchema = JsonSerializer.Deserialize<JsonElement>(d.InputSchema)
            })
            .ToArray();

    public IMcpToolGroup? FindGroup(string toolName) =>
        _tools.TryGetValue(toolName, out var tool) ? tool.Group : null;
}
