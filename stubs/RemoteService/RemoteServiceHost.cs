// Stand-in for the remote web service that sign-in, plan and usage, remote export, preview and AI
// generation talk to (the real one can't be had). It signs in the one user its options name and, as
// billing, answers unpaid: no tariff, no tokens, no remote export. Only a test's own GrantTariff call
// changes that; no endpoint or setting does. Builds, previews and transcriptions are not served.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace RemoteService
{
    public sealed class RemoteServiceOptions
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
    }

    public sealed class RemoteServiceHost : IDisposable
    {
        private const int UserId = 1;
        private readonly RemoteServiceOptions _options;
        private readonly ConcurrentDictionary<string, bool> _tokens = new ConcurrentDictionary<string, bool>();
        private readonly object _billingLock = new object();
        private readonly WebApplication _app;
        private string _tariffName;
        private int _tokenBalance;
        private DateTimeOffset _dueDate;

        private RemoteServiceHost(int port, RemoteServiceOptions options)
        {
            _options = options;
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, port));
            _app = builder.Build();

            _app.MapPost("/auth/token", Token);
            _app.Use((context, next) => !context.Request.Path.StartsWithSegments("/api") || IsAuthorized(context)
                ? next()
                : Status(context, StatusCodes.Status401Unauthorized, new { Message = "Authorization has been denied for this request." }));
            _app.MapGet("/api/billing/status", TariffStatus);
            _app.MapGet("/api/billing/tariff-status", TariffStatus);
            _app.MapGet("/api/aigeneration/tariff-status", TariffStatus);
            _app.MapPost("/api/aigeneration/desktop/charge", Charge);
            _app.MapPost("/api/billing/exports/authorize", AuthorizeExport);
            _app.MapPost("/api/billing/exports/complete", (HttpContext context) => context.Response.WriteAsJsonAsync(new { }));
            _app.MapPost("/api/billing/ai/audio/transcriptions", Transcribe);
            _app.MapGet("/api/odata/UserTariffQuery", UserTariffQuery);
        }

        /// <summary>
        /// The service root to set as ExportModules:Remote:Url, e.g. "http://127.0.0.1:5080".
        /// </summary>
        public string Url { get; private set; }

        /// <summary>
        /// Binds to 127.0.0.1:<paramref name="port"/> (0 takes a free port) and starts serving.
        /// </summary>
        public static RemoteServiceHost Start(int port, RemoteServiceOptions options)
        {
            var host = new RemoteServiceHost(port, options);
            host._app.StartAsync().GetAwaiter().GetResult();
            host.Url = host._app.Urls.First().TrimEnd('/');
            return host;
        }

        /// <summary>
        /// For tests only: gives the user an active paid tariff with AI and remote export and
        /// <paramref name="tokenBalance"/> tokens.
        /// </summary>
        public void GrantTariff(string tariffName, int tokenBalance)
        {
            lock (_billingLock)
            {
                _tariffName = tariffName;
                _tokenBalance = tokenBalance;
                _dueDate = DateTimeOffset.UtcNow.Date.AddMonths(1);
            }
        }

        public void Dispose()
        {
            _app.StopAsync().GetAwaiter().GetResult();
            _app.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }

        private bool IsPaid => _tariffName != null;

        private async Task Token(HttpContext context)
        {
            var form = await context.Request.ReadFormAsync();
            if (form["grant_type"] != "password")
            {
                await Status(context, StatusCodes.Status400BadRequest, new Dictionary<string, string> { ["error"] = "unsupported_grant_type" });
                return;
            }

            if (form["username"] != _options.Login || form["password"] != _options.Password)
            {
                await Status(context, StatusCodes.Status400BadRequest, new Dictionary<string, string>
                {
                    ["error"] = "invalid_grant",
                    ["error_description"] = "The user name or password is incorrect."
                });
                return;
            }

            var accessToken = Guid.NewGuid().ToString("N");
            _tokens[accessToken] = true;
            await context.Response.WriteAsJsonAsync(new Dictionary<string, object>
            {
                ["access_token"] = accessToken,
                ["token_type"] = "Bearer",
                ["expires_in"] = 3600,
                ["refresh_token"] = Guid.NewGuid().ToString("N"),
                ["user"] = _options.Login
            });
        }

        private bool IsAuthorized(HttpContext context)
        {
            var header = context.Request.Headers.Authorization.ToString();
            return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) && _tokens.ContainsKey(header.Substring(7).Trim());
        }

        private Task TariffStatus(HttpContext context)
        {
            lock (_billingLock)
            {
                return context.Response.WriteAsJsonAsync(new
                {
                    TokenBalance = _tokenBalance,
                    IsUnlimitedTokens = false,
                    TariffName = _tariffName ?? string.Empty,
                    DueDate = IsPaid ? _dueDate : (DateTimeOffset?)null,
                    HasAiSubscription = IsPaid,
                    CanExportRemote = IsPaid
                });
            }
        }

        /// <summary>
        /// One token per entity property (at least one); what the balance can't cover stays as debt.
        /// </summary>
        private async Task Charge(HttpContext context)
        {
            using var body = await JsonDocument.ParseAsync(context.Request.Body);
            var count = body.RootElement.TryGetProperty("TotalEntityPropertyCount", out var value) && value.TryGetInt32(out var number) ? number : 0;
            var cost = Math.Max(1, count);
            int charged, balance;
            lock (_billingLock)
            {
                charged = Math.Min(_tokenBalance, cost);
                _tokenBalance -= charged;
                balance = _tokenBalance;
            }

            var paid = charged == cost;
            await context.Response.WriteAsJsonAsync(new
            {
                TotalEntityPropertyCount = count,
                GenerationTokenCost = cost,
                ChargedAmount = charged,
                RemainingTokenDebt = cost - charged,
                TokenBalance = balance,
                IsCharged = paid,
                ChargeStatus = paid ? "Charged" : "InsufficientFunds",
                Message = paid ? string.Empty : "Not enough tokens."
            });
        }

        private Task AuthorizeExport(HttpContext context)
        {
            var paid = IsPaid;
            return context.Response.WriteAsJsonAsync(new
            {
                Allowed = paid,
                AuthorizationId = paid ? Guid.NewGuid().ToString("N") : string.Empty,
                Message = paid ? string.Empty : "No active user tariff found."
            });
        }

        private Task Transcribe(HttpContext context)
        {
            return IsPaid
                ? Status(context, StatusCodes.Status501NotImplemented, new { Message = "Transcription is not served by this stand-in." })
                : Status(context, StatusCodes.Status402PaymentRequired, new { Message = "No active AI subscription." });
        }

        /// <summary>
        /// The user's one row: e-mail, and an active tariff only after GrantTariff. $filter takes
        /// "Property eq|ne literal" clauses joined by "and"; $orderby can't reorder one row.
        /// </summary>
        private Task UserTariffQuery(HttpContext context)
        {
            Dictionary<string, object> row;
            lock (_billingLock)
            {
                row = new Dictionary<string, object>
                {
                    ["Id"] = UserId,
                    ["UserId"] = UserId,
                    ["SysUser_EMail"] = _options.Email,
                    ["IsActive"] = IsPaid,
                    ["DueDate"] = _dueDate
                };
            }

            var rows = new[] { row }.AsEnumerable();
            var filter = context.Request.Query["$filter"].ToString();
            if (filter.Length > 0)
            {
                foreach (var clause in Regex.Split(filter, " and (?=(?:[^']*'[^']*')*[^']*$)"))
                {
                    var match = Regex.Match(clause, @"^\(?(\w+) (eq|ne) ('(?:[^']|'')*'|[^ ()]+)\)?$");
                    if (!match.Success || !row.ContainsKey(match.Groups[1].Value))
                        return Status(context, StatusCodes.Status400BadRequest, new { Message = "Unsupported $filter: " + clause });

                    var (name, equal, literal) = (match.Groups[1].Value, match.Groups[2].Value == "eq", match.Groups[3].Value);
                    rows = rows.Where(r => (Literal(r[name]) == literal) == equal).ToList();
                }
            }

            if (int.TryParse(context.Request.Query["$top"], out var top))
                rows = rows.Take(top);

            return context.Response.WriteAsJsonAsync(new Dictionary<string, object> { ["value"] = rows });
        }

        private static string Literal(object value)
        {
            return value switch
            {
                null => "null",
                string text => "'" + text.Replace("'", "''") + "'",
                bool flag => flag ? "true" : "false",
                DateTimeOffset date => date.ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFFzzz", CultureInfo.InvariantCulture),
                _ => Convert.ToString(value, CultureInfo.InvariantCulture)
            };
        }

        private static Task Status(HttpContext context, int statusCode, object body)
        {
            context.Response.StatusCode = statusCode;
            return context.Response.WriteAsJsonAsync(body);
        }
    }
}
