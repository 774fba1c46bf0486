/*
 * Looks a tool up in the registry and runs its group's Invoke inside the project mutation gate.
 * Every outcome becomes a McpToolExecutionResult. An unknown name, an error result returned by the
 * tool, a McpToolException and any other exception each become a failure with an error code, while
 * any other return value is passed on as Structured. An unknown name fails before the gate is
 * entered.
 */
using System.Text.Json;
using SolveLix.CodeCruiser.Services.Contracts.Mcp;

namespace SolveLix.CodeCruiser.Mcp;

/// <summary>
/// Runs one tools/call through the project mutation gate, so tool calls never overlap.
/// </summary>
internal sealed class McpToolExecutor
{
    private readonly CodeCruiserMcpToolRegistry _registry;
    private readonly IProjectMutationGate _mutationGate;

    public McpToolExecutor(CodeCruiserMcpToolRegistry registry, IProjectMutationGate mutationGate)
    {
        _registry = registry;
        _mutationGate = mutationGate;
    }

    public async Task<McpToolExecutionResult> InvokeAsync(string toolName, JsonElement arguments, CancellationToken cancellationToken)
    {
        var group = _registry.FindGroup(toolName);
        if (group == null)
        {
            return McpToolExecutionResult.Failure(McpResultFactory.Error("ToolNotFound", $"Tool '{toolName}' not found."));
        }

        try
        {
            // The tool runs synchronously inside the delegate, so the gate decides when it runs,
            // and whatever it throws comes out of this await.
            var structured = await _mutationGate.RunMutationAsync(
                toolName,
                _ => Task.FromResult(group.Invoke(toolName, arguments)),
                cancellationToken).ConfigureAwait(false);
            return structured is McpToolErrorResult error
                ? McpToolExecutionResult.Failure(error)
                : new McpToolExecutionResult { Structured = structured };
        }
        catch (McpToolException ex)
        {
            return McpToolExecutionResult.Failure(McpResultFactory.Error(ex.Code, ex.Message, ex.Details));
        }
        catch (Exception ex)
        {
            // Any other exception, cancellation included, becomes ToolExecutionFailed with only
            // the exception type name as details.
            return McpToolExecutionResult.Failure(McpResultFactory.Error("ToolExecutionFailed", ex.Message, new { exception = ex.GetType().Name }));
        }
    }
}

internal sealed class McpToolExecutionResult
{
    public bool IsError { get; init; }

    public string? ErrorCode { get; init; }

    public string? Message { get; init; }

    public object? Structured { get; init; }

    /// <summary>
    /// Code and message are copied out of the error so callers need not inspect Structured, which
    /// still holds the whole error.
    /// </summary>
    public static McpToolExecutionResult Failure(McpToolErrorResult error) =>
        new() { IsError = true, ErrorCode = error.Code, Message = error.Message, Structured = error };
}
