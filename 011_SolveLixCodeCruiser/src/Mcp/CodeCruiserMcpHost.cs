/*
 * Runs an optional in-process HTTP endpoint that answers JSON-RPC requests. The endpoint starts in
 * the background, so the caller is never blocked. RequestStart admits one start attempt and queues
 * it on the thread pool. TryStartListenerSafe then starts an HttpListener under a lock, warms up
 * the tool registry and RPC handler from DI, and reports each state change to IMcpRuntimeStatus.
 * AcceptLoop gives each incoming request its own task. HandleContext filters each request by
 * runtime state, path, HTTP method, origin and bearer token before passing its body to
 * CodeCruiserMcpJsonRpcHandler. Dispose cancels the loop, closes the listener and waits briefly
 * for the loop to end.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using SolveLix.CodeCruiser.Mcp.Tools;
using SolveLix.Common;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace SolveLix.CodeCruiser.Mcp;

internal sealed class CodeCruiserMcpHost : IMcpHostStarter, IDisposable
{
    private readonly McpOptions _options;
    private readonly IServiceProvider _serviceProvider;
    private readonly IMcpRuntimeStatus _runtimeStatus;
    private readonly ILogger<CodeCruiserMcpHost> _logger;
    /// <summary>
    /// Cancelled only in Dispose. The token ends AcceptLoop and is also passed to each Task.Run
    /// that schedules a request.
    /// </summary>
    private readonly CancellationTokenSource _cts = new();
    /// <summary>
    /// Serializes listener startup, so two start attempts cannot both create an HttpListener.
    /// </summary>
    private readonly object _startSync = new();
    private HttpListener? _listener;
    private Task? _loopTask;
    private CodeCruiserMcpJsonRpcHandler? _rpcHandler;
    /// <summary>
    /// A 0/1 flag set with Interlocked.Exchange. It is never cleared, so after a failed start,
    /// calling RequestStart again does not retry.
    /// </summary>
    private int _startRequested;
    /// <summary>
    /// Becomes 1 only after HttpListener.Start succeeds. It is read under _startSync so that a
    /// repeated startup returns early.
    /// </summary>
    private int _listenerStarted;
    /// <summary>
    /// Holds "/mcp" until startup replaces it with the normalized path of the configured endpoint.
    /// Every request path is matched against this value.
    /// </summary>
    private string _mcpPathBase = "/mcp";
    /// <summary>
    /// Created on the first "initialize" request and then reused. Every later initialize response
    /// in this host's lifetime gets the same id.
    /// </summary>
    private string? _sessionId;

    public CodeCruiserMcpHost(
        McpOptions options,
        IServiceProvider serviceProvider,
        IMcpRuntimeStatus runtimeStatus,
        ILogger<CodeCruiserMcpHost> logger)
    {
        _options = options;
        _serviceProvider = serviceProvider;
        _runtimeStatus = runtimeStatus;
        _logger = logger;
    }

    /// <summary>
    /// Returns at once when MCP is disabled or a start was already requested. Exceptions that
    /// escape the queued startup are recorded as a failure instead of crashing the thread-pool
    /// thread.
    /// </summary>
    public void RequestStart()
    {
        if (!_options.Enabled)
        {
            return;
        }

        if (Interlocked.Exchange(ref _startRequested, 1) == 1)
        {
            return;
        }

        ThreadPool.QueueUserWorkItem(_ =>
        {
            try
            {
                TryStartListenerSafe();
            }
            catch (Exception ex)
            {
                _runtimeStatus.MarkFailed(ex, "Unexpected MCP startup failure.");
                StartupTrace.Write("MCP failed to start: " + ex);
            }
        });
    }

    private void TryStartListenerSafe()
    {
        lock (_startSync)
        {
            if (_listenerStarted == 1)
            {
                return;
            }

            _runtimeStatus.MarkStarting();
            try
            {
                var endpoint = _options.Endpoint.TrimEnd('/') + "/";
                _mcpPathBase = McpHttpTransport.NormalizePathBase(endpoint);
                var localhostOnly = !_options.AllowNonLocalRequests;
                // This label is used only in the log line below. Authorize decides separately
                // which credential it checks.
                var authMode = _options.RequireAuth
                    ? string.IsNullOrWhiteSpace(_options.TokenHash) ? "Bearer token" : "Bearer token (hash)"
                    : "none";
                _logger.LogInformation(
                    "CodeCruiser Desktop MCP starting: endpoint={Endpoint}, requireAuth={RequireAuth}, authMode={AuthMode}, localhostOnly={LocalhostOnly}",
                    _options.Endpoint,
                    _options.RequireAuth,
                    authMode,
                    localhostOnly);

                _listener = new HttpListener();
                var uri = new Uri(endpoint);
                var prefix = $"{uri.Scheme}://{uri.Host}:{uri.Port}/";
                _listener.Prefixes.Add(prefix);
                _listener.Start();
                Interlocked.Exchange(ref _listenerStarted, 1);

                // The loop starts only after the flag is set. It runs on its own task, so this
                // method can go on to the warmup.
                _loopTask = Task.Run(() => AcceptLoop(_cts.Token), _cts.Token);
            }
            catch (Exception ex)
            {
                _runtimeStatus.MarkFailed(ex, "MCP listener failed to start.");
                _logger.LogError(
                    ex,
                    "CodeCruiser MCP failed to start. Desktop will continue without MCP.");
                // Closes and clears a listener that may have been created before the failure.
                StopListenerSilently();
            }
        }

        // Checked outside the lock. A failure recorded by MarkFailed above skips the warmup and
        // the MarkStarted call.
        if (_runtimeStatus.State == McpRuntimeState.Failed)
        {
            return;
        }

        WarmUpToolCatalogAndHandler();
    }

    /// <summary>
    /// If DI resolution fails, the host is still marked started with a null tool count. In that
    /// case _rpcHandler stays null and GetRpcHandler resolves it again on the first request.
    /// </summary>
    private void WarmUpToolCatalogAndHandler()
    {
        int? toolCount = null;
        try
        {
            var registry = _serviceProvider.GetRequiredService<CodeCruiserMcpToolRegistry>();
            toolCount = registry.GetAllDefinitions().Count();
            _rpcHandler = _serviceProvider.GetRequiredService<CodeCruiserMcpJsonRpcHandler>();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(
                ex,
                "MCP tool catalog warmup failed; listener is up but first request may retry DI.");
        }

        _runtimeStatus.MarkStarted(_options.Endpoint, toolCount);
        _logger.LogInformation(
            "CodeCruiser Desktop MCP host listening at {Endpoint}. toolCount={ToolCount}. Desktop continued.",
            _options.Endpoint,
            toolCount);
    }

    /// <summary>
    /// Ends when cancellation is requested, when the listener has been disposed or closed, or when
    /// an HttpListenerException carries error code 995. Any other exception from GetContextAsync
    /// escapes and ends the loop task.
    /// </summary>
    private async Task AcceptLoop(CancellationToken token)
    {
        // _listener becomes null after StopListenerSilently, which also ends the loop.
        while (!token.IsCancellationRequested && _listener?.IsListening == true)
        {
            HttpListenerContext context;
            try
            {
                context = await _listener.GetContextAsync().ConfigureAwait(false);
            }
            catch (Exception) when (token.IsCancellationRequested)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (HttpListenerException ex) when (token.IsCancellationRequested || ex.ErrorCode == 995)
            {
                return;
            }

            // The request is not awaited, so several requests can be handled at once. A failure
            // inside one task is only logged.
            _ = Task.Run(
                async () =>
                {
                    try
                    {
                        await HandleContext(context).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(ex, "MCP request task failed unexpectedly");
                    }
                },
                token);
        }
    }

    /// <summary>
    /// The checks run in this order: runtime state, path, method, origin, authorization. The body
    /// is read only after all of them pass. Each rejection closes the response with a status code
    /// and no body.
    /// </summary>
    private async Task HandleContext(HttpListenerContext context)
    {
        try
        {
            // Returns 503 once startup has been recorded as failed.
            if (_runtimeStatus.State == McpRuntimeState.Failed)
            {
                context.Response.StatusCode = (int)HttpStatusCode.ServiceUnavailable;
                context.Response.Close();
                return;
            }

            var path = context.Request.Url?.AbsolutePath ?? "/";
            if (!McpHttpTransport.MatchesPath(path, _mcpPathBase))
            {
                context.Response.StatusCode = (int)HttpStatusCode.NotFound;
                context.Response.Close();
                return;
            }

            if (!string.Equals(context.Request.HttpMethod, "POST", StringComparison.OrdinalIgnoreCase))
            {
                context.Response.StatusCode = (int)HttpStatusCode.MethodNotAllowed;
                context.Response.Close();
                return;
            }

            var remoteAddress = context.Request.RemoteEndPoint?.Address;
            // A request with no remote address counts as local.
            var isLocalRequest = remoteAddress == null || IPAddress.IsLoopback(remoteAddress);
            if (!isLocalRequest && !_options.AllowNonLocalRequests)
            {
                _logger.LogWarning(
                    "MCP request rejected: remote address {RemoteAddress} is not localhost (Mcp:AllowNonLocalRequests=false).",
                    remoteAddress);
                context.Response.StatusCode = (int)HttpStatusCode.Forbidden;
                context.Response.Close();
                return;
            }

            if (_options.RequireAuth)
            {
                var authorized = Authorize(context.Request);
                if (!authorized)
                {
                    _logger.LogWarning("MCP request rejected: authorization required but missing or invalid bearer token.");
                    context.Response.StatusCode = (int)HttpStatusCode.Unauthorized;
                    context.Response.Close();
                    return;
                }
            }

            using var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8);
            var body = await reader.ReadToEndAsync().ConfigureAwait(false);

            // A body that holds only notifications gets 202 with no content and never reaches the
            // RPC handler.
            if (McpHttpTransport.IsNotificationOnly(body))
            {
                context.Response.StatusCode = (int)HttpStatusCode.Accepted;
                context.Response.Close();
                return;
            }

            // JSON-RPC errors are logged here, but the HTTP status is still 200. The error travels
            // in the JSON body.
            var response = GetRpcHandler().Handle(body, out var requestError);
            if (requestError is not null)
            {
                _logger.LogWarning(
                    "MCP request error: method={Method}, tool={ToolName}, errorCode={ErrorCode}, message={Message}",
                    requestError.Method,
                    requestError.ToolName ?? "(n/a)",
                    requestError.ErrorCode ?? "(n/a)",
                    requestError.Message);
            }

            var bytes = Encoding.UTF8.GetBytes(response);
            context.Response.ContentType = "application/json";
            context.Response.StatusCode = (int)HttpStatusCode.OK;

            // The body is inspected a second time to find the method. The session header must be
            // set before the output stream is written.
            if (McpHttpTransport.TryGetMethod(body, out var rpcMethod) &&
                string.Equals(rpcMethod, "initialize", StringComparison.Ordinal))
            {
                _sessionId ??= Guid.NewGuid().ToString("N");
                context.Response.Headers["Mcp-Session-Id"] = _sessionId;
            }

            // Writes the body bytes computed above, then closes the response.
            await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length).ConfigureAwait(false);
            context.Response.Close();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "MCP request processing failed");
            try
            {
                // Tries to send 500. If closing fails at this point, the failure is ignored.
                context.Response.StatusCode = (int)HttpStatusCode.InternalServerError;
                context.Response.Close();
            }
            catch
            {
                // Ignore response close failures.
            }
        }
    }

    /// <summary>
    /// Falls back to DI when the warmup did not resolve the handler. The resolved handler is then
    /// cached.
    /// </summary>
    private CodeCruiserMcpJsonRpcHandler GetRpcHandler()
    {
        return _rpcHandler ?? (_rpcHandler = _serviceProvider.GetRequiredService<CodeCruiserMcpJsonRpcHandler>());
    }

    /// <summary>
    /// A configured plain Token takes precedence, and TokenHash is not consulted when Token is set.
    /// The hash path computes SHA-256 over the UTF-8 token and formats it as uppercase hex without
    /// dashes, such as "AB-CD" becoming "ABCD". It compares the result case-insensitively, so the
    /// stored hash may be written in either case.
    /// </summary>
    private bool Authorize(HttpListenerRequest request)
    {
        var token = _options.Token;
        if (!string.IsNullOrWhiteSpace(token))
        {
            var provided = StripBearer(request.Headers["Authorization"]);
            return string.Equals(provided, token, StringComparison.Ordinal);
        }

        if (!string.IsNullOrWhiteSpace(_options.TokenHash))
        {
            var provided = StripBearer(request.Headers["Authorization"]);
            if (string.IsNullOrWhiteSpace(provided))
            {
                return false;
            }

            using var sha = SHA256.Create();
            var hash = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(provided))).Replace("-", string.Empty);
            return string.Equals(hash, _options.TokenHash, StringComparison.OrdinalIgnoreCase);
        }

        // Nothing configured: reject everything.
        return false;
    }

    /// <summary>
    /// Whitespace-only or missing headers give null. "Bearer abc " and "bearer abc" both give
    /// "abc". A header without the prefix is returned trimmed, so a bare token is also accepted.
    /// </summary>
    private static string? StripBearer(string? header)
    {
        if (string.IsNullOrWhiteSpace(header))
        {
            return null;
        }

        const string prefix = "Bearer ";
        return header.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
            ? header.Substring(prefix.Length).Trim()
            : header.Trim();
    }

    /// <summary>
    /// Always leaves _listener null, even when Close throws.
    /// </summary>
    private void StopListenerSilently()
    {
        try
        {
            _listener?.Close();
        }
        catch
        {
            // Ignore close failures.
        }
        finally
        {
            _listener = null;
        }
    }

    /// <summary>
    /// Cancelling first makes the loop's exception filters see cancellation. Closing the listener
    /// then unblocks GetContextAsync. The wait is capped at 3000 ms, and a timeout or a wait
    /// exception is ignored.
    /// </summary>
    public void Dispose()
    {
        _cts.Cancel();
        StopListenerSilently();

        try
        {
            _loopTask?.Wait(3000);
        }
        catch
        {
            // Ignore shutdown wait failures.
        }
    }
}
