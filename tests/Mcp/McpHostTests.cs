using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser;
using SolveLix.CodeCruiser.Mcp;

namespace CodeCruiser.Tests.Mcp;

public class McpHostTests
{
    /// <summary>The services as Program builds them, with the endpoint moved to a free loopback port.</summary>
    private static (ServiceProvider Provider, string Endpoint) StartHost(Action<McpOptions> configure = null)
    {
        var services = new ServiceCollection();
        services.AddSingleton(new McpStartupContext { IsConsoleRun = false });
        services.AddCodeCruiserDependencies();
        var provider = services.BuildServiceProvider();

        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        var options = provider.GetRequiredService<McpOptions>();
        Assert.StartsWith("http://127.0.0.1:", options.Endpoint);
        options.Endpoint = $"http://127.0.0.1:{port}/mcp";
        configure?.Invoke(options);
        provider.GetRequiredService<IMcpHostStarter>().RequestStart();

        var status = provider.GetRequiredService<IMcpRuntimeStatus>();
        for (var i = 0; i < 100 && status.State != McpRuntimeState.Started; i++)
        {
            Assert.NotEqual(McpRuntimeState.Failed, status.State);
            Thread.Sleep(50);
        }

        Assert.Equal(McpRuntimeState.Started, status.State);
        return (provider, options.Endpoint);
    }

    private static Task<HttpResponseMessage> Post(HttpClient client, string url, string body, string token = null)
    {
        var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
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
        using var _ = provider;
        using var client = new HttpClient();

        var init = await Post(client, endpoint, "{\"jsonrpc\":\"2.0\",\"id\":1,\"method\":\"initialize\",\"params\":{}}");
        Assert.Equal(HttpStatusCode.OK, init.StatusCode);
        Assert.True(init.Headers.Contains("Mcp-Session-Id"));
        var initJson = JsonDocument.Parse(await init.Content.ReadAsStringAsync()).RootElement;
        Assert.Equal(1, initJson.GetProperty("id").GetInt32());
        Assert.Equal("2025-03-26", initJson.GetProperty("result").GetProperty("protocolVersion").GetString());

        Assert.Equal(HttpStatusCode.Accepted, (await Post(client, endpoint, "{\"jsonrpc\":\"2.0\",\"method\":\"notifications/initialized\"}")).StatusCode);

        var list = await Post(client, endpoint, "{\"jsonrpc\":\"2.0\",\"id\":\"2\",\"method\":\"tools/list\"}");
        var listJson = JsonDocument.Parse(await list.Content.ReadAsStringAsync()).RootElement;
        Assert.Equal("2", listJson.GetProperty("id").GetString());
        Assert.Equal(JsonValueKind.Array, listJson.GetProperty("result").GetProperty("tools").ValueKind);
    }

    [Fact]
    public async Task RequestsAreRejectedInOrderPathMethodToken()
    {
        var (provider, endpoint) = StartHost(o => { o.RequireAuth = true; o.Token = "secret"; });
        using var _ = provider;
        using var client = new HttpClient();
        var other = endpoint.Replace("/mcp", "/other");
        const string ping = "{\"jsonrpc\":\"2.0\",\"id\":1,\"method\":\"ping\"}";

        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync(other)).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await Post(client, other, ping, "wrong")).StatusCode);
        Assert.Equal(HttpStatusCode.MethodNotAllowed, (await client.GetAsync(endpoint)).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await Post(client, endpoint, ping, "wrong")).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await Post(client, endpoint, ping)).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await Post(client, endpoint, ping, "secret")).StatusCode);
    }
}
