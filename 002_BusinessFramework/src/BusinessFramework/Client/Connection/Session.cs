/*
 * Holds one connection to a server: the root URI, client credentials, and the token obtained by
 * Authenticate, plus a lazily built HttpClient and OData client that carry that token. CanConnect
 * probes the server without credentials and checks that its version matches the entry assembly's
 * version. Authenticate posts a password grant to root + "/auth/token". Authenticate and Reset
 * both clear the token and the cached clients, so clients built afterwards always use the current
 * token. The authenticated client getters throw until a token is held, and TryBuildDashboardUrl
 * packs the token data into a URL fragment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using BusinessFramework.Client.Connection.Properties;
using BusinessFramework.Client.Contracts;
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Exceptions;
using BusinessFramework.Contracts;
using BusinessFramework.Contracts.Http;
using VelveLia.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BusinessFramework.Client.Connection
{
    [ResolveFactory]
    public sealed class Session : ISession
    {
        private readonly string _clientId;
        private readonly string _clientSecret;
        private HttpClient _client;
        private IODataClient _odataClient;
        private readonly IHttpClientFactory _httpClientFactory;
        /// <summary>
        /// Guards both creating and clearing the two cached clients.
        /// </summary>
        private readonly object _syncObj = new object();
        
        public Session(string rootUri, string clientId, string clientSecret, IODataClientFactory oDataClientFactory, IHttpClientFactory httpClientFactory, ILogger<Session> logger)
        {
            _clientId = clientId;
            _clientSecret = clientSecret;
            // Trailing slashes are trimmed so ApiUri and ODataUri can append "/api..." without
            // doubling the slash; "x/" becomes "x". A null root stays null.
            RootUri = rootUri?.TrimEnd('/') ?? rootUri;
            ODataClientFactory = oDataClientFactory;
            _httpClientFactory = httpClientFactory;
            Logger = logger;
        }

        private ILogger<Session> Logger { get; }
        private IODataClientFactory ODataClientFactory { get; }

        public ServerMetadata ServerMetadata { get; private set; }

        /// <summary>
        /// Uses double-checked locking: the fast path returns the cached client without locking,
        /// and the check inside the lock ensures only one client is built when threads race.
        /// </summary>
        public HttpClient AuthenticatedClient
        {
            get
            {
                var result = _client;
                if (result != null) return result;
                lock (_syncObj)
                {
                    if (_client == null)
                    {
                        if (!IsAuthenticated)
                            throw new ApplicationException("Try to get unauthorized http client");
                        _client = _httpClientFactory.Create();
                        // The token is fixed when the client is built. Authenticate and Reset
                        // clear the cached client, so a rebuilt client carries the current token.
                        _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token);
                    }

                    result = _client;
                }

                return result;
            }
        }

        public string RootUri { get; }
        /// <summary>
        /// With RootUri "x" this gives "x/api/"; ControllerClient appends controller names directly
        /// after the trailing slash.
        /// </summary>
        public string ApiUri => RootUri + "/api/";

        /// <summary>
        /// Same lazy pattern as AuthenticatedClient, under the same lock. The token is handed to
        /// the OData client once, when it is created.
        /// </summary>
        public IODataReader AuthenticatedODataReader
        {
            get
            {
                var result = _odataClient;
                if (result != null) return result;
                lock (_syncObj)
                {
                    if (_odataClient == null)
                    {
                        if(!IsAuthenticated) throw new ApplicationException("Try get unautorized http client");
                        _odataClient = ODataClientFactory.Create(ODataUri);
                        _odataClient.SetBearerToken(Token);
                    }

                    result = _odataClient;
                }

                return result;
            }
        }

        /// <summary>
        /// Depends only on whether a token string is held, not on any response from the server.
        /// </summary>
        public bool IsAuthenticated => !string.IsNullOrEmpty(Token);

        public string LoginName { get; private set; }

        private Uri ODataUri => new Uri(RootUri + "/api/odata");

        /// <summary>
        /// All previous credentials and cached clients are cleared first, so a failed attempt
        /// leaves the session unauthenticated. An HTTP error or a missing access token returns
        /// false with errorMessage set. AggregateException from the blocking calls is flattened
        /// into its inner messages joined by CRLF, and other exception types propagate.
        /// </summary>
        public bool Authenticate(string loginName, string password, out string errorMessage)
        {
            Token = null;
            TokenType = null;
            RefreshToken = null;
            User = null;
            LoginName = null;
            ClearClient();
            errorMessage = null;
            try
            {
                var client = _httpClientFactory.Create();
                // BaseAddress is the full token endpoint and the post below uses an empty relative
                // URI, so the request goes exactly to root + "/auth/token".
                client.BaseAddress = new Uri(RootUri.TrimEnd('/') + "/auth/token");
                var tokenRequest = new Dictionary<string, string>
                {
                    ["grant_type"] = "password",
                    ["username"] = loginName,
                    ["password"] = password,
                    ["client_id"] = _clientId
                };

                var content = new FormUrlEncodedContent(tokenRequest);
                content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");

                var response = client.PostAsync(string.Empty, content).Result;

                if (!response.IsSuccessStatusCode)
                {
                    var responseContent = response.Content.ReadAsStringAsync().Result;
                    // For example, a 400 response with body "invalid_grant" gives "400 Bad
                    // Request: invalid_grant", and an empty body gives "400 Bad Request".
                    errorMessage = string.IsNullOrWhiteSpace(responseContent)
                        ? $"{(int)response.StatusCode} {response.ReasonPhrase}"
                        : $"{(int)response.StatusCode} {response.ReasonPhrase}: {responseContent}";

                    return false;
                }

                using (var responseContent = response.Content.ReadAsStreamAsync().Result)
                {
                    var tokenResponse = JsonSerializer.Deserialize<TokenResponse>(responseContent);
                    if (tokenResponse?.AccessToken == null)
                    {
                        errorMessage = "Invalid token response";
                        return false;
                    }

                    Token = tokenResponse.AccessToken;
                    // The token type falls back to "Bearer" when the server leaves it blank.
                    TokenType = string.IsNullOrWhiteSpace(tokenResponse.TokenType) ? "Bearer" : tokenResponse.TokenType;
                    RefreshToken = tokenResponse.RefreshToken;
                    User = tokenResponse.User;
                    LoginName = loginName;
                    // The cached clients are dropped again, so the next getter call builds them
                    // with the new token.
                    ClearClient();

                    return true;
                }
            }
            catch (AggregateException ex)
            {
                Console.WriteLine(ex);
                errorMessage = string.Join("\r\n", ex.InnerExceptions.Select(ex => ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Returns false unless a token, login name and root URI are all present. The refresh token
        /// is included only when one is held, and the user falls back to the login name. The values
        /// go after "#", and a URL fragment is not sent in HTTP requests.
        /// </summary>
        public bool TryBuildDashboardUrl(out string dashboardUrl)
        {
            dashboardUrl = null;
            if (!IsAuthenticated || string.IsNullOrWhiteSpace(LoginName) || string.IsNullOrWhiteSpace(Token))
            {
                return false;
            }

            var apiBaseUrl = RootUri?.TrimEnd('/');
            if (string.IsNullOrWhiteSpace(apiBaseUrl))
            {
                return false;
            }

            var payload = new Dictionary<string, string>
            {
                ["cc_access_token"] = Token,
                ["cc_token_type"] = string.IsNullOrWhiteSpace(TokenType) ? "Bearer" : TokenType,
                ["cc_user"] = string.IsNullOrWhiteSpace(User) ? LoginName : User,
                ["cc_user_name"] = LoginName,
                ["cc_api_base_url"] = apiBaseUrl
            };

            if (!string.IsNullOrWhiteSpace(RefreshToken))
            {
                payload["cc_refresh_token"] = RefreshToken;
            }

            // Every key and value is escaped, so a token "a b" becomes "cc_access_token=a%20b".
            // The checks above keep every value non-null before escaping.
            var fragment = string.Join("&", payload.Select(item => Uri.EscapeDataString(item.Key) + "=" + Uri.EscapeDataString(item.Value)));
            dashboardUrl = string.IsNullOrWhiteSpace(fragment)
                ? apiBaseUrl + "/dashboard.html"
                : apiBaseUrl + "/dashboard.html#" + fragment;

            return true;
        }

        /// <summary>
        /// ServerMetadata is cleared first. It stays null when the check endpoint returns 404, but
        /// is still set when only the version differs.
        /// </summary>
        public bool CanConnect(out string errorMessage)
        {
            ServerMetadata = null;
            try
            {
                var client = _httpClientFactory.Create();
                // Uses a separate client without authentication, so it can run before
                // sign-in.
                var response = client.GetAsync(ApiUri + "check").Result;
                if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    errorMessage = string.Format(Resources.CanConnect_UnableToConnect, ApiUri);
                    return false;
                }

                ServerMetadata = RequestHelper.Deserialize<ServerMetadata>(response);

                var clientVersion = Assembly.GetEntryAssembly().GetName().Version;
                if (ServerMetadata.Version != clientVersion)
                {
                    errorMessage = string.Format(Resources.CanConnect_DifferentServerVersion, ApiUri, ServerMetadata, clientVersion);
                    return false;
                }
            }
            catch (AggregateException ex)
            {
                var wex = RequestHelper.TryGetWebException(ex);
                // Only failures that contain a web exception become a false result; any other
                // aggregate failure is rethrown with its stack intact.
                if (wex == null) throw;

                errorMessage = wex.Message;
                Logger.LogError(ex, "Unable to connect to the remote server: {Message}", wex.Message);
                return false;
            }

            errorMessage = null;
            return true;
        }

        /// <summary>
        /// Clears the credentials and the cached clients.
        /// </summary>
        public void Reset()
        {
            Token = null;
            TokenType = null;
            RefreshToken = null;
            User = null;
            LoginName = null;
            ClearClient();
        }

        /// <summary>
        /// Set only by Authenticate and cleared by Authenticate and Reset; IsAuthenticated reads
        /// Token.
        /// </summary>
        private string Token { get; set; }
        private string TokenType { get; set; }
        private string RefreshToken { get; set; }
        private string User { get; set; }

        /// <summary>
        /// The old references are captured before the fields are nulled under the lock, and the old
        /// OData client is disposed outside the lock.
        /// </summary>
        private void ClearClient()
        {
            var oldClient = _client;
            var oldOdataClient = _odataClient;

            lock (_syncObj)
            {
                _client = null;
                _odataClient = null;
            }

            oldOdataClient?.Dispose();
        }

        /// <summary>
        /// Maps the snake_case fields of the token endpoint's JSON reply.
        /// </summary>
        private sealed class TokenResponse
        {
            [JsonPropertyName("access_token")] public string AccessToken { get; set; }
            [JsonPropertyName("token_type")] public string TokenType { get; set; }
            [JsonPropertyName("refresh_token")] public string RefreshToken { get; set; }
            [JsonPropertyName("user")] public string User { get; set; }
            [JsonPropertyName("expires_in")] public int ExpiresIn { get; set; }
        }
    }
}
