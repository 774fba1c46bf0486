/*
 * Turns one JSON-RPC request string into a response object, or into its serialized JSON.
 * HandleObject parses the payload, reads the id and method, and dispatches to a fixed set of
 * method names. Unknown methods get -32601, and exceptions during dispatch get -32000. Tool calls
 * run synchronously through McpToolExecutor. A tool failure is recorded in the runtime status and
 * returned as a normal result flagged isError. The overloads with an out parameter let the caller
 * log a McpRequestError.
 */
using System;
using System.Text.Json;
using System.Threading;

namespace SolveLix.CodeCruiser.Mcp;

internal sealed class CodeCruiserMcpJsonRpcHandler
{
    private readonly CodeCruiserMcpToolRegistry _registry;
    private readonly McpToolExecutor _toolExecutor;
    private readonly IMcpRuntimeStatus _runtimeStatus;

    public CodeCruiserMcpJsonRpcHandler(
        CodeCruiserMcpToolRegistry registry,
        McpToolExecutor toolExecutor,
        IMcpRuntimeStatus runtimeStatus)
    {
        _registry = registry;
        _toolExecutor = toolExecutor;
        _runtimeStatus = runtimeStatus;
    }

    public string Handle(string payload)
    {
        return Handle(payload, out _);
    }

    public string Handle(string payload, out McpRequestError? requestError)
    {
        var responseObject = HandleObject(payload, out requestError);
        return JsonSerializer.Serialize(responseObject);
    }

    public object HandleObject(string payload)
    {
        return HandleObject(payload, out _);
    }

    /// <summary>
    /// Parsing and the "method" lookup happen before the try block, so malformed JSON or a missing
    /// "method" throws to the caller. The id is copied from its raw JSON so the response echoes it.
    /// An absent id becomes null.
    /// </summary>
    public object HandleObject(string payload, out McpRequestError? requestError)
    {
        requestError = null;
        using var document = JsonDocument.Parse(payload);
        var root = document.RootElement;
        var id = root.TryGetProperty("id", out var idElement)
            ? JsonSerializer.Deserialize<object>(idElement.GetRawText())
            : null;
        // A JSON null method becomes the empty string and falls through to "Method '' not found."
        var method = root.GetProperty("method").GetString() ?? string.Empty;

        try
        {
            switch (method)
            {
                case "initialize":
                    return Result(id, new
                    {
                        protocolVersion = "2025-03-26",
                        serverInfo = new
                        {
                            name = "codecruiser-desktop-authoring",
                            version = "0.1.0"
                        },
                        capabilities = new
                        {
                            tools = new { }
                        }
                    });

                case "notifications/initialized":
                    return Result(id, new { });

                case "ping":
                    return Result(id, new { });

                case "tools/list":
                {
                    var tools = _registry.BuildToolCatalog();
                    return Result(id, new { tools });
                }

                case "tools/call":
                    // This path may set requestError even when the result is returned
                    // successfully.
                    return HandleToolCall(root, id, out requestError);

                default:
                    // requestError is still null here, so Error fills it with ErrorCode "-32601".
                    return Error(id, -32601, $"Method '{method}' not found.", method, ref requestError);
            }
        }
        catch (Exception ex)
        {
            // Filled before calling Error so that its ??= keeps "JsonRpcUnhandledError" rather
            // than "-32000".
            requestError = new McpRequestError
            {
                Method = method,
                ErrorCode = "JsonRpcUnhandledError",
                Message = ex.Message
            };
            return Error(id, -32000, ex.Message, method, ref requestError);
        }
    }

    /// <summary>
    /// "params" and "name" are required. If either is missing, the exception surfaces as a -32000
    /// error. A missing "arguments" becomes an empty object.
    /// </summary>
    private object HandleToolCall(JsonElement root, object? id, out McpRequestError? requestError)
    {
        requestError = null;
        var @params = root.GetProperty("params");
        var name = @params.GetProperty("name").GetString() ?? string.Empty;
        var arguments = @params.TryGetProperty("arguments", out var argsEl)
            ? argsEl
            : JsonDocument.Parse("{}").RootElement;

        McpToolExecutionResult execution;
        // Blocks on the asynchronous tool call with no cancellation.
        execution = _toolExecutor.InvokeAsync(name, arguments, default(CancellationToken)).GetAwaiter().GetResult();

        if (execution.IsError)
        {
            requestError = new McpRequestError
            {
                Method = "tools/call",
                ToolName = name,
                ErrorCode = execution.ErrorCode ?? "ToolExecutionFailed",
                Message = execution.Message ?? "Tool execution failed."
            };
            _runtimeStatus.RecordToolError(name, requestError.Message);
        }
        // When the executor supplies neither code nor message, this gives "Error:
        // ToolExecutionFailed - Tool execution failed.". On success it gives the structured result
        // as indented JSON.
        var text = execution.IsError
            ? $"Error: {requestError?.ErrorCode} - {requestError?.Message}"
            : JsonSerializer.Serialize(execution.Structured, new JsonSerializerOptions { WriteIndented = true });

        // A failed tool still yields a JSON-RPC result, not an error object. The failure shows
        // only in isError and the text.
        return Result(id, new
        {
            isError = execution.IsError,
            content = new[]
            {
                new
                {
                    type = "text",
                    text
                }
            },
            structuredContent = execution.Structured
        });
    }

    private static object Result(object? id, object result) =>
        new
        {
            jsonrpc = "2.0",
            id,
            result
        };

    /// <summary>
    /// Keeps a requestError the caller already set. Otherwise it records the numeric code as text,
    /// so -32601 becomes "-32601".
    /// </summary>
    private static object Error(object? id, int code, string message, string method, ref McpRequestError? requestError)
    {
        requestError ??= new McpRequestError
        {
            Method = method,
            ErrorCode = code.ToString(),
            Message = message
        };

        return new
        {
            jsonrpc = "2.0",
            id,
            error = new
            {
                code,
                message
            }
        };
    }
}

/// <summary>
/// Carries request failure details back to the host for logging. ToolName is set only for tool
/// calls.
/// </summary>
internal sealed class McpRequestError
{
    public string Method { get; set; } = string.Empty;
    public string? ToolName { get; set; }
    public string? ErrorCode { get; set; }
    public string Message { get; set; } = string.Empty;
}
