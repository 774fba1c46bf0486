/*
 * Starts the MCP host in-process as a run without the designer window does, on a free loopback
 * port, and drives it with JSON-RPC posts over HTTP. StartHost builds a provider or takes one,
 * rewrites the endpoint, applies any test options, requests the start and then polls the runtime
 * status until the host reports Started. Call and Post wrap tools/call requests and the optional
 * bearer header. The tests cover the initialize handshake and tool listing, and the order in which
 * bad requests are rejected. They then take a whole project through the tools: create, open,
 * validate, a setting change gated on a dry run, reload, query and screen authoring, and an export
 * gated on sign-in and tariff.
 */
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using BusinessFramework.Client.Contracts.Connection;
using CodeCruiser.Tests.Export;
using CodeCruiser.Tests.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using RemoteService;
using SolveLix.CodeCruiser;
using SolveLix.CodeCruiser.AiChat;
using SolveLix.CodeCruiser.Mcp;
using SolveLix.CodeCruiser.Mcp.Authoring;
using SolveLix.CodeCruiser.Mcp.Headless;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Mcp;
using SolveLix.CodeCruiser.Services.Validation;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.ViewModels.Services;
using SolveLix.Windows;
using SolveLix.Data;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace CodeCruiser.Tests.Mcp;

/// <summary>
/// The registrations of the parts the MCP tools reach, as Program makes them for a run without the
/// designer window (PostgreSQL as the engine).
/// </summary>
internal static class McpTestServices
{
    /// <summary>
    /// Mirrors the program's registrations for a console run; the test provider is built from these
    /// plus AddCodeCruiserDependencies.
    /// </summary>
    public static void AddPartsTheMcpToolsReach(this IServiceCollection services)
    {
        // IsConsoleRun marks the run as one without the designer window.
        services.AddSingleton(new McpStartupContext { IsConsoleRun = true });
        services.AddViewModelParts();
        services.AddDatatypeSystemContractsDependencies();
        services.AddDataContractsDependencies();
        services.AddDataDependencies();
        services.AddCodeCruiserServicesValidationDependencies();
        services.AddWindowsDependencies();
        // The designer's solution service and solution map are WPF view models; without the window
        // the tools work through the program's headless solution service and resolver.
        services.AddSingleton<ITreeItemViewModelResolver, HeadlessTreeItemViewModelResolver>();
        // These headless registrations come after the Add calls; if an earlier call registered the
        // same service, Microsoft DI resolves the last registration, so these are the ones handed
        // out.
        services.AddSingleton<IViewModelSolutionServiceContext, HeadlessViewModelSolutionService>();
        // ISolutionService resolves to the same singleton as IViewModelSolutionServiceContext, so
        // both see one open project instead of two separate instances.
        services.AddSingleton<ISolutionService>(sp => sp.GetRequiredService<IViewModelSolutionServiceContext>());
    }
}

public class McpHostTests
{
    /// <summary>
    /// The services as Program builds them for a run without the designer window, with the
    /// endpoint moved to a free loopback port.
    /// </summary>
    private static (ServiceProvider Provider, string Endpoint) StartHost(Action<McpOptions> configure = null, ServiceProvider provider = null)
    {
        // A provider passed in, as from ExportProgram.Services, is used as it is; only otherwise
        // are the default registrations built here.
        if (provider == null)
        {
            var services = new ServiceCollection();
            services.AddPartsTheMcpToolsReach();
            services.AddCodeCruiserDependencies();
            provider = services.BuildServiceProvider();
        }

        // Port 0 lets the operating system pick a free port; the listener is stopped at once so
        // the host can bind that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        var options = provider.GetRequiredService<McpOptions>();
        // The default endpoint must already be on loopback before its port is replaced.
        Assert.StartsWith("http://127.0.0.1:", options.Endpoint);
        // The path stays /mcp; the rejection test derives its wrong path from it.
        options.Endpoint = $"http://127.0.0.1:{port}/mcp";
        // configure runs after the endpoint change and before the start, so settings such as auth,
        // token and project roots are in place when the host binds.
        configure?.Invoke(options);
        // RequestStart does not wait for the host to start; the loop below polls the status.
        provider.GetRequiredService<IMcpHostStarter>().RequestStart();

        var status = provider.GetRequiredService<IMcpRuntimeStatus>();
        // Up to 100 polls 50 ms apart, about five seconds in all, ending early with a failure if
        // the state turns Failed.
        for (var i = 0; i < 100 && status.State != McpRuntimeState.Started; i++)
        {
            Assert.NotEqual(McpRuntimeState.Failed, status.State);
            Thread.Sleep(50);
        }

        // A host still not Started after the last poll fails the test here.
        Assert.Equal(McpRuntimeState.Started, status.State);
        return (provider, options.Endpoint);
    }

    /// <summary>Calls a tool and returns its structured result, checking whether the tool failed.</summary>
    private static async Task<JsonElement> Call(HttpClient client, string endpoint, string tool, object arguments, bool isError = false)
    {
        // The id is always 1, and @params escapes the keyword so the JSON member is named params;
        // the arguments object is serialized as given.
        var body = JsonSerializer.Serialize(new { jsonrpc = "2.0", id = 1, method = "tools/call", @params = new { name = tool, arguments } });
        // An answer that has no result member, such as a JSON-RPC error, throws in GetProperty
        // instead of returning.
        var result = JsonDocument.Parse(await (await Post(client, endpoint, body)).Content.ReadAsStringAsync()).RootElement.GetProperty("result");
        // The tool's isError must match the expected value; the raw result text becomes the
        // failure message.
        Assert.True(isError == result.GetProperty("isError").GetBoolean(), result.GetRawText());
        // structuredContent is returned for failed and successful calls alike, so the callers can
        // read an error's code.
        return result.GetProperty("structuredContent");
    }

    private static Task<HttpResponseMessage> Post(HttpClient client, string url, string body, string token = null)
    {
        var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
        // The Authorization header is added only when a token is given; TryAddWithoutValidation
        // skips parsing of the header value.
        if (token != null)
        {
            request.Headers.TryAddWithoutValidation("Authorization", "Bearer " + token);
        }

        return client.SendAsync(request);
    }

    [Fact]
    public async Task InitializeAndToolsListAnswerOverHttp()
    {
        var (provider, endpoint) = StartHost();
        // The provider, and with it the host, is disposed when the test ends.
        using var _ = provider;
        using var client = new HttpClient();

        var init = await Post(client, endpoint, "{\"jsonrpc\":\"2.0\",\"id\":1,\"method\":\"initialize\",\"params\":{}}");
        Assert.Equal(HttpStatusCode.OK, init.StatusCode);
        // The session id header comes back on initialize; the later requests in this test do not
        // send it.
        Assert.True(init.Headers.Contains("Mcp-Session-Id"));
        var initJson = JsonDocument.Parse(await init.Content.ReadAsStringAsync()).RootElement;
        Assert.Equal(1, initJson.GetProperty("id").GetInt32());
        // The answer pins the protocol version that the host reports.
        Assert.Equal("2025-03-26", initJson.GetProperty("result").GetProperty("protocolVersion").GetString());

        // A notification carries no id and is answered with 202 Accepted.
        Assert.Equal(HttpStatusCode.Accepted, (await Post(client, endpoint, "{\"jsonrpc\":\"2.0\",\"method\":\"notifications/initialized\"}")).StatusCode);

        // The id here is the string "2", and the answer echoes it back as a string, so the id's
        // type is kept.
        var list = await Post(client, endpoint, "{\"jsonrpc\":\"2.0\",\"id\":\"2\",\"method\":\"tools/list\"}");
        var listJson = JsonDocument.Parse(await list.Content.ReadAsStringAsync()).RootElement;
        Assert.Equal("2", listJson.GetProperty("id").GetString());
        var tools = listJson.GetProperty("result").GetProperty("tools");

        // What the MCP connection dialog shows: the host's endpoint, state and tool count.
        var details = provider.GetRequiredService<IMcpConnectionDetailsProvider>().GetDetails();
        // The dialog's tool count must equal the number of tools that tools/list returned.
        Assert.Equal((endpoint, "Started", tools.GetArrayLength()), (details.Endpoint, details.State, details.ToolCount));
        Assert.Contains(endpoint, details.CursorConfigJson);
    }

    [Fact]
    public async Task RequestsAreRejectedInOrderPathMethodToken()
    {
        // Auth is on, so every request to the endpoint needs the configured bearer token.
        var (provider, endpoint) = StartHost(o => { o.RequireAuth = true; o.Token = "secret"; });
        using var _ = provider;
        using var client = new HttpClient();
        // Same host and port with another path.
        var other = endpoint.Replace("/mcp", "/other");
        const string ping = "{\"jsonrpc\":\"2.0\",\"id\":1,\"method\":\"ping\"}";

        // A wrong path gets 404 even with a wrong token, and GET on the endpoint gets 405 with no
        // token at all, so path and method are checked before the token.
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync(other)).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await Post(client, other, ping, "wrong")).StatusCode);
        Assert.Equal(HttpStatusCode.MethodNotAllowed, (await client.GetAsync(endpoint)).StatusCode);
        // A wrong or missing token gets 401; only the configured token gets 200.
        Assert.Equal(HttpStatusCode.Unauthorized, (await Post(client, endpoint, ping, "wrong")).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await Post(client, endpoint, ping)).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await Post(client, endpoint, ping, "secret")).StatusCode);
    }

    [Fact]
    public async Task ProjectIsCreatedOpenedValidatedChangedAndExportedThroughTools()
    {
        using var folder = new TempFolder();
        // The remote service listens on a free port and accepts the one login given here.
        using var remote = RemoteServiceHost.Start(0, new RemoteServiceOptions { Login = "user", Password = "secret" });
        // The new project's culture is the current one; the session's requests carry it too.
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        // The export program's provider is used in place of the defaults, and the temporary folder
        // is the only project root allowed.
        var (provider, endpoint) = StartHost(o => o.AllowedProjectRoots.Add(folder.Path), ExportProgram.Services(remote.Url));
        using var _ = provider;
        using var client = new HttpClient();

        var list = JsonDocument.Parse(await (await Post(client, endpoint, "{\"jsonrpc\":\"2.0\",\"id\":1,\"method\":\"tools/list\"}")).Content.ReadAsStringAsync());
        var tools = list.RootElement.GetProperty("result").GetProperty("tools").EnumerateArray().Select(t => t.GetProperty("name").GetString()).ToList();
        Assert.Contains("cc_project_create", tools);
        Assert.Contains("cc_create_query", tools);

        // The relative path Shop resolves under the allowed root, as the StartsWith check
        // confirms.
        var created = await Call(client, endpoint, "cc_project_create", new { projectPath = "Shop", moduleName = "Shop" });
        var path = created.GetProperty("result").GetProperty("solutionPath").GetString();
        Assert.StartsWith(folder.Path, path);
        Assert.True(Directory.Exists(path));

        var opened = await Call(client, endpoint, "cc_project_open", new { projectPath = path });
        Assert.Equal("Shop", opened.GetProperty("result").GetProperty("moduleName").GetString());
        var summary = await Call(client, endpoint, "cc_project_summary", new { projectPath = path });
        var entities = summary.GetProperty("result").GetProperty("dataObjects").GetInt32();
        // A project without entities is invalid: each item is validated as its own type.
        var validation = (await Call(client, endpoint, "cc_project_validate", new { projectPath = path })).GetProperty("validation");
        Assert.False(validation.GetProperty("isValid").GetBoolean());
        Assert.Contains(validation.GetProperty("errors").EnumerateArray(), e => e.GetProperty("property").GetString() == "Entities");

        // A dry run reports the state and changes nothing; the same call applied is saved, and
        // the project read back from disk has it. changeApplied tells the two apart.
        static bool McpEnabled(JsonElement result) => result.GetProperty("payload").GetProperty("mcpAppsettingsEnabled").GetBoolean();
        static bool Applied(JsonElement result) => result.GetProperty("changeApplied").GetBoolean();
        // With no dryRun given the call only reports, so the payload holds the current state
        // whatever enabled asks for.
        var before = McpEnabled(await Call(client, endpoint, "cc_set_project_mcp", new { projectPath = path, enabled = false }));
        var preview = await Call(client, endpoint, "cc_set_project_mcp", new { projectPath = path, enabled = !before });
        // The preview still shows the old state, and changeApplied is false.
        Assert.Equal((before, false), (McpEnabled(preview), Applied(preview)));
        // dryRun false without confirmed is refused as a tool error whose code is DryRunRequired.
        var refused = await Call(client, endpoint, "cc_set_project_mcp", new { projectPath = path, enabled = !before, dryRun = false }, isError: true);
        Assert.Equal("DryRunRequired", refused.GetProperty("code").GetString());
        // Only dryRun false together with confirmed true applies the change and saves it.
        var written = await Call(client, endpoint, "cc_set_project_mcp", new { projectPath = path, enabled = !before, dryRun = false, confirmed = true });
        Assert.Equal((!before, true), (McpEnabled(written), Applied(written)));
        // After a reload from disk, a call without enabled reads the saved state, which must be
        // the new one.
        await Call(client, endpoint, "cc_project_reload", new { projectPath = path });
        Assert.Equal(!before, McpEnabled(await Call(client, endpoint, "cc_set_project_mcp", new { projectPath = path })));
        // The setting change leaves the entity count as it was.
        Assert.Equal(entities, (await Call(client, endpoint, "cc_project_summary", new { projectPath = path })).GetProperty("result").GetProperty("dataObjects").GetInt32());

        // A grid screen over a new entity's query is saved in a form that loads again.
        var authoring = provider.GetRequiredService<CodeCruiserAuthoringService>();
        // The entity is added through the authoring service from the same provider, not through a
        // tool; the next validation call already sees it.
        authoring.CommitMutation("entity", false, true, path, module => authoring.CreateEntity(module, "Customer", "Customer", null));
        // With an entity the project is valid, and the AI chat hands the model its validation
        // compacted as passed.
        var compacted = AiChatToolResponseCompactor.Compact(await Call(client, endpoint, "cc_project_validate", new { projectPath = path }));
        Assert.True(compacted.GetProperty("validation").GetProperty("passed").GetBoolean(), compacted.GetRawText());
        // The query is created first because the grid screen names it as its source.
        await Call(client, endpoint, "cc_create_query", new { projectPath = path, queryName = "CustomerList", sourceEntity = "Customer", dryRun = false, confirmed = true });
        await Call(client, endpoint, "cc_create_grid_screen", new { projectPath = path, screenName = "Customers", queryName = "CustomerList", screenGroup = "Main", dryRun = false, confirmed = true });
        // A reload makes describe_screen read the screen as saved on disk.
        await Call(client, endpoint, "cc_project_reload", new { projectPath = path });
        var screen = (await Call(client, endpoint, "cc_describe_screen", new { projectPath = path, screenName = "Customers" })).GetProperty("payload");
        Assert.Contains(screen.GetProperty("regions").EnumerateArray(), r => r.GetProperty("source").GetString() == "CustomerList");

        // Signed in, the export is refused while unpaid, and after a tariff writes the entity's class.
        Assert.True(provider.GetRequiredService<ISession>().Authenticate("user", "secret", out var error), error);
        var export = new { projectPath = path, exportPath = folder.Combine("export") };
        var unpaid = await Call(client, endpoint, "cc_project_export", export, isError: true);
        Assert.Contains("No active user tariff found.", unpaid.GetRawText());
        // Granting the tariff on the remote service is enough for the same call to succeed, with
        // no new sign-in.
        remote.GrantTariff("Pro", 100);
        await Call(client, endpoint, "cc_project_export", export);
        // ExportProgram.Find looks under the export folder for Customer.cs holding the class.
        Assert.NotNull(ExportProgram.Find(folder.Combine("export"), "Customer.cs", "class Customer"));
    }
}
