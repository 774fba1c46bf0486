/*
 * Checks that the chat orchestrator, resolved from the program's own service registrations, runs a
 * tool the model asks for and then returns the model's final text. A loopback HttpListener answers
 * two chat completion requests in order: the first answer is a tool call for cc_list_entities, the
 * second is plain text. EntityTools records the filter argument of each call, and TextProgress
 * collects the text the orchestrator reports. The test then checks the recorded filter, the single
 * tool trace, the collected text and the body of the second request, which must carry the tool's
 * reply.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using CodeCruiser.Tests.Mcp;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser;
using SolveLix.CodeCruiser.Mcp.Tools;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;

namespace CodeCruiser.Tests.AiChat;

public class AiChatOrchestratorTests
{
    /// <summary>
    /// One instance is registered as a singleton and also kept by the test, so its Filters can be
    /// read after the turn.
    /// </summary>
    private sealed class EntityTools : IMcpToolGroup
    {
        public readonly List<string> Filters = new();

        public IEnumerable<McpToolDefinition> GetDefinitions() =>
            new[] { new McpToolDefinition("cc_list_entities", "Lists entities.", "{\"type\":\"object\",\"properties\":{\"filter\":{\"type\":\"string\"}}}") };

        public object Invoke(string toolName, JsonElement arguments)
        {
            // GetProperty throws when the arguments have no "filter" key, so a call without it
            // fails instead of being recorded.
            Filters.Add(arguments.GetProperty("filter").GetString());
            return new { entities = new[] { "Order" } };
        }
    }

    private sealed class TextProgress : IProgress<string>
    {
        public readonly StringBuilder Text = new();

        /// <summary>
        /// Every reported piece is appended, so fragments reported one by one join into the whole
        /// answer compared at the end.
        /// </summary>
        public void Report(string value) => Text.Append(value);
    }

    // A chat completions endpoint on loopback: first a tool call, then the text.
    [Fact]
    public async Task TurnRunsTheRequestedToolThroughTheExecutorAndReturnsTheText()
    {
        // Port 0 lets the operating system pick a free port; the probe is stopped at once so
        // HttpListener can claim that port for its prefix.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using var http = new HttpListener();
        // An HttpListener prefix must end with a slash; the orchestrator's endpoint is the same
        // path without it.
        http.Prefixes.Add($"http://127.0.0.1:{port}/v1/");
        http.Start();
        var answers = new[]
        {
            "{\"choices\":[{\"message\":{\"role\":\"assistant\",\"content\":null,\"tool_calls\":[{\"id\":\"call_1\",\"type\":\"function\",\"function\":{\"name\":\"cc_list_entities\",\"arguments\":\"{\\\"filter\\\":\\\"Ord\\\"}\"}}]}}]}",
            "{\"choices\":[{\"message\":{\"role\":\"assistant\",\"content\":\"There is one entity: Order.\"}}]}"
        };
        var requests = new List<JsonElement>();
        // Answers incoming requests one at a time in the order of answers and keeps each request
        // body for the checks at the end.
        var server = Task.Run(async () =>
        {
            foreach (var answer in answers)
            {
                var context = await http.GetContextAsync();
                using var reader = new StreamReader(context.Request.InputStream);
                // Clone makes the element independent of the JsonDocument, so it stays readable
                // after this loop iteration.
                requests.Add(JsonDocument.Parse(await reader.ReadToEndAsync()).RootElement.Clone());
                context.Response.ContentType = "application/json";
                await context.Response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes(answer));
                // Closing the response ends it, so the orchestrator's read of the answer
                // completes.
                context.Response.Close();
            }
        });

        var tools = new EntityTools();
        var services = new ServiceCollection();
        services.AddPartsTheMcpToolsReach();
        services.AddCodeCruiserDependencies();
        // This adds EntityTools as one more IMcpToolGroup beside the groups the program registers
        // itself.
        services.AddSingleton<IMcpToolGroup>(tools);
        // The explicit endpoint points the orchestrator at the loopback listener.
        services.AddSingleton(new AiServiceOptions { ProviderProfileId = "custom", Endpoint = $"http://127.0.0.1:{port}/v1", Model = "test-model" });
        using var provider = services.BuildServiceProvider();

        var progress = new TextProgress();
        var result = await provider.GetRequiredService<IAiChatOrchestrator>().RunTurnAsync(
            new[] { new AiChatMessage { Role = AiChatRole.User, Content = "Which entities are there?" } }, progress, CancellationToken.None);
        // Awaiting the server task after the turn surfaces any exception thrown while serving.
        await server;

        // "Ord" is the filter decoded from the arguments string of the first answer, so it shows
        // the executor parsed the JSON-in-a-string arguments.
        Assert.Equal(new[] { "Ord" }, tools.Filters);
        var trace = Assert.Single(result.ToolTraces);
        Assert.Equal("cc_list_entities", trace.ToolName);
        Assert.True(trace.Success);
        Assert.Equal("There is one entity: Order.", progress.Text.ToString());
        // The last message of the second request is the tool result; its tool_call_id must echo
        // "call_1", and its content must hold the serialized return value containing "Order".
        var toolReply = requests[1].GetProperty("messages").EnumerateArray().Last();
        Assert.Equal("call_1", toolReply.GetProperty("tool_call_id").GetString());
        Assert.Contains("Order", toolReply.GetProperty("content").GetString());
    }
}
