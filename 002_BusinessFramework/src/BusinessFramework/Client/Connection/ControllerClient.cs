/*
 * Wraps one server API controller: it builds request URIs under the session's API root plus the
 * controller name, and sends HTTP requests through the session's authenticated HttpClient,
 * blocking on each task with .Result. The typed methods deserialize responses through
 * RequestHelper. On failure they log the error and rethrow it as CommunicationException, while an
 * existing CommunicationException passes through unchanged. The client and OData reader are
 * fetched from the session on every call, so a client rebuilt after Authenticate or Reset is
 * picked up automatically. Any call made before the session holds a token fails inside Session's
 * getters.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using BusinessFramework.Client.Connection.Properties;
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Contracts;
using BusinessFramework.Contracts.Http;
using VelveLia.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BusinessFramework.Client.Connection
{
    public sealed class ControllerClient : IControllerClient
    {
        /// <summary>
        /// ControllerUri is the session's ApiUri with controllerName appended directly. For
        /// example, RootUri "x" and name "orders" give "x/api/orders".
        /// </summary>
        public ControllerClient(ISession session, ILogger<ControllerClient> logger, string controllerName)
        {
            Logger = logger;
            Session = session;
            ControllerUri = Session.ApiUri + controllerName;
        }

        private ISession Session { get; }
        /// <summary>
        /// This is not cached here: every access asks the session, which throws
        /// ApplicationException if it is not authenticated.
        /// </summary>
        private HttpClient Client => Session.AuthenticatedClient;
        private IODataReader ODataReader => Session.AuthenticatedODataReader;
        private ILogger<ControllerClient> Logger { get; }
        /// <summary>
        /// Returns a deferred query built by the session's OData reader. No request is sent until
        /// the caller enumerates it.
        /// </summary>
        public IQueryable<T> GetODataQuery<T>(string filter = null)
        {
            return ODataReader.GetAll<T>(filter);
        }


        /// <summary>
        /// Unlike the typed methods, transport failures are not wrapped. The status is checked
        /// before the body is read, and the result is null when the response has no content.
        /// </summary>
        public Stream HttpGetStream(string uri)
        {
            var response = Client.GetAsync(uri).Result;
            RequestHelper.EnsureSuccessStatusCode(response);
            // Returns the body stream whatever the concrete content type is.
            return response.Content?.ReadAsStreamAsync().Result;
        }

        public Stream HttpPostStream(string uri, HttpContent content)
        {
            var response = Client.PostAsync(uri, content).Result;
            RequestHelper.EnsureSuccessStatusCode(response);
            return response.Content?.ReadAsStreamAsync().Result;
        }


        /// <summary>
        /// When it is given no parts, this is the default target that HttpGet&lt;TResult&gt; and
        /// HttpPost&lt;TResult&gt; use when their uri is null.
        /// </summary>
        public string RequestUri(params string[] parts) => CreateUri().AddParts(parts).ToString();
        public string RequestUri(RequestParameter[] parameters) => CreateUri().AddParameters(parameters).ToString();
        /// <summary>
        /// Parts are appended before the query parameters.
        /// </summary>
        public string RequestUri(RequestParameter[] parameters, params string[] parts) => CreateUri().AddParts(parts).AddParameters(parameters).ToString();

        /// <summary>
        /// Each call starts a new builder from ControllerUri, so parts added for one request never
        /// carry over into the next.
        /// </summary>
        public RequestUri CreateUri()
        {
            return new RequestUri(ControllerUri);
        }


        /// <summary>
        /// Returns the raw response with no status check and no exception wrapping; the caller must
        /// inspect StatusCode.
        /// </summary>
        public HttpResponseMessage HttpGet(string uri)
        {
            return Client.GetAsync(uri).Result;
        }


        public string ControllerUri { get; }

        /// <summary>
        /// A null uri falls back to the controller root. Any exception from the blocking call or
        /// from deserialization is logged. If RequestHelper finds a web exception inside it, that
        /// message is used in the thrown CommunicationException, which carries only the formatted
        /// text.
        /// </summary>
        public TResult HttpGet<TResult>(string uri = null, JsonSerializerOptions settings = null)
        {
            try
            {
                return RequestHelper.Deserialize<TResult>(
                    Client.GetAsync(uri ?? RequestUri()).Result, settings);
            }
            catch (CommunicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error reading data from server: {Server}", uri);
                var wex = RequestHelper.TryGetWebException(ex);
                throw new CommunicationException(string.Format(Resources.ControllerClient_HttpGet_ErrorGettingData, uri, (wex ?? ex).Message));
            }
        }

        public TResult HttpPost<TResult>(string uri = null, HttpContent content = null, JsonSerializerOptions settings = null)
        {
            // This starts at 0, so a failure before any response arrives (for example a refused
            // connection) reports status 0. Once a response exists, its code is kept even when
            // deserialization fails afterwards.
            var statusCode = (HttpStatusCode)0;
            try
            {
                var response = Client.PostAsync(uri ?? RequestUri(), content).Result;
                statusCode = response.StatusCode;
                return RequestHelper.Deserialize<TResult>(response, settings);
            }
            catch (CommunicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error reading data from server: {Server}", uri);
                var wex = RequestHelper.TryGetWebException(ex);
                throw new CommunicationException(string.Format(Resources.ControllerClient_HttpGet_ErrorGettingData, uri, (wex ?? ex).Message), ex, statusCode);
            }
        }


        /// <summary>
        /// The object is turned into content before the try block, so a failure in
        /// ContentHelper.ToContent propagates unwrapped. The body is read as a string first, then
        /// the status is checked, and then the string is deserialized.
        /// </summary>
        public TResult HttpPut<TResult>(string uri, object obj)
        {
            var content = ContentHelper.ToContent(obj);
            try
            {
                var response = Client.PutAsync(uri, content).Result;
                var result = (response.Content.ReadAsStringAsync().Result);
                RequestHelper.EnsureSuccessStatusCode(response);
                return RequestHelper.Deserialize<TResult>(result);
            }
            catch (CommunicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error updating object {Obj} of type {ObjType}: {Server}", obj, obj?.GetType().Name, uri);
                var wex = RequestHelper.TryGetWebException(ex);
                throw new CommunicationException(Resources.ControllerClient_HttpGet_ErrorSavingData + (wex ?? ex).Message);
            }
        }

        /// <summary>
        /// Posts to the bare controller URI and returns the raw response; a non-success status does
        /// not throw.
        /// </summary>
        public HttpResponseMessage HttpPost(HttpContent content)
        {
            try
            {
                return Client.PostAsync(RequestUri(), content).Result;
            }
            catch (CommunicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // RequestUri() is computed again here only to log the target.
                Logger.LogError(ex, "Error creating object: {ObjUri}", RequestUri());
                var wex = RequestHelper.TryGetWebException(ex);
                throw new CommunicationException(Resources.ControllerClient_HttpGet_ErrorSavingData + (wex ?? ex).Message);
            }
        }




        /// <summary>
        /// Only transport failures are wrapped; a 404 or 500 response is returned to the caller as
        /// is.
        /// </summary>
        public HttpResponseMessage HttpDelete(string requestUri)
        {
            try
            {
                return Client.DeleteAsync(requestUri).Result;
            }
            catch (CommunicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error deleting object: {ObjUri}", requestUri);
                var wex = RequestHelper.TryGetWebException(ex);
                throw new CommunicationException(Resources.ControllerClient_HttpGet_ErrorSavingData + (wex ?? ex).Message);
            }
        }

        /// <summary>
        /// Reuses HttpDelete for sending. The body is then read before EnsureSuccessStatusCode, so
        /// it has already been read when the status check throws.
        /// </summary>
        public TResult HttpDelete<TResult>(string requestUri)
        {
            var response = HttpDelete(requestUri);
            var result = response.Content.ReadAsStringAsync().Result;
            RequestHelper.EnsureSuccessStatusCode(response);
            return RequestHelper.Deserialize<TResult>(result);
        }


        /// <summary>
        /// The request goes to its own RequestUri rather than to ControllerUri, so a caller can
        /// reach any endpoint with the authenticated client.
        /// </summary>
        public HttpResponseMessage HttpSend(HttpRequestMessage request)
        {
            try
            {
                return Client.SendAsync(request).Result;
            }
            catch (CommunicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error requesting server: {Server}", request.RequestUri);
                var wex = RequestHelper.TryGetWebException(ex);
                throw new CommunicationException(Resources.ControllerClient_HttpGet_ErrorGettingData + (wex ?? ex).Message);
            }
        }
    }
}
