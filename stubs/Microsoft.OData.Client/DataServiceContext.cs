// Stand-in for Microsoft.OData.Client.DataServiceContext and its companions (the library is not served on
// NuGet): reads OData v4 entity sets over HttpClient as JSON and materializes them with System.Text.Json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.OData.Edm;

namespace Microsoft.OData.Client
{
    public enum ODataProtocolVersion
    {
        /// <summary>
        /// Only V4 is declared here; the library's enum also has V401.
        /// </summary>
        V4
    }

    public enum MergeOption
    {
        AppendOnly,
        OverwriteChanges,
        PreserveChanges,
        NoTracking
    }

    /// <summary>
    /// Reads entity sets of one OData service. Entities are never tracked: each query gives new objects.
    /// </summary>
    public class DataServiceContext
    {
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            NumberHandling = JsonNumberHandling.AllowReadingFromString,
            Converters = { new JsonStringEnumConverter() }
        };

        /// <summary>
        /// maxProtocolVersion is ignored: every request sends OData-Version and OData-MaxVersion
        /// 4.0, whereas the library takes the highest version it may speak from this argument.
        /// </summary>
        public DataServiceContext(Uri serviceRoot, ODataProtocolVersion maxProtocolVersion)
        {
            BaseUri = serviceRoot;
            Format = new DataServiceClientFormat();
        }

        public Uri BaseUri { get; }
        /// <summary>
        /// MergeOption is stored but never read, so no entity is tracked whatever it holds; the
        /// library tracks materialized entities unless it is set to NoTracking.
        /// </summary>
        public MergeOption MergeOption { get; set; }
        /// <summary>
        /// ResolveName is never called in this stub; the library calls it to get the server type
        /// name it writes for a CLR type.
        /// </summary>
        public Func<Type, string> ResolveName { get; set; }

        /// <summary>
        /// Maps an "@odata.type" name of the payload to the CLR type to create.
        /// </summary>
        public Func<string, Type> ResolveType { get; set; }

        /// <summary>
        /// Instance annotations are never materialized by this client.
        /// </summary>
        public bool DisableInstanceAnnotationMaterialization { get; set; }

        /// <summary>
        /// Request timeout in seconds; 0 keeps the HttpClient default.
        /// </summary>
        public int Timeout { get; set; }

        public DataServiceClientFormat Format { get; }

        public event EventHandler<SendingRequest2EventArgs> SendingRequest2;
        public event EventHandler<ReceivingResponseEventArgs> ReceivingResponse;

        public DataServiceQuery<T> CreateQuery<T>(string entitySetName, bool isComposable)
        {
            return new DataServiceQuery<T>(new DataServiceQueryProvider(Execute<T>, entitySetName));
        }

        /// <summary>
        /// GETs "{BaseUri}/{relativeUri}" and materializes the "value" array of the response.
        /// </summary>
        internal List<T> Execute<T>(string relativeUri)
        {
            using var client = new HttpClient();
            if (Timeout > 0) client.Timeout = TimeSpan.FromSeconds(Timeout);

            using var request = new HttpRequestMessage(HttpMethod.Get, BaseUri.AbsoluteUri.TrimEnd('/') + "/" + relativeUri);
            request.Headers.TryAddWithoutValidation("Accept", Format.ContentType);
            request.Headers.TryAddWithoutValidation("OData-Version", "4.0");
            request.Headers.TryAddWithoutValidation("OData-MaxVersion", "4.0");
            SendingRequest2?.Invoke(this, new SendingRequest2EventArgs(new DataServiceClientRequestMessage(request)));

            using var response = client.Send(request);
            ReceivingResponse?.Invoke(this, new ReceivingResponseEventArgs(new HttpWebResponseMessage(response)));

            var body = response.Content.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode)
            {
                // The inner exception is always null here, while the library wraps the failed
                // response in a DataServiceClientException that carries the status code.
                throw new DataServiceQueryException($"{(int)response.StatusCode} {response.ReasonPhrase}: {body}", null,
                    new QueryOperationResponse((int)response.StatusCode));
            }

            using var document = JsonDocument.Parse(body);
            return document.RootElement.GetProperty("value").EnumerateArray()
                .Select(item => (T)item.Deserialize(GetEntityType<T>(item), JsonOptions)).ToList();
        }

        private Type GetEntityType<T>(JsonElement item)
        {
            if (ResolveType != null && item.ValueKind == JsonValueKind.Object && item.TryGetProperty("@odata.type", out var typeName))
            {
                var type = ResolveType(typeName.GetString()?.TrimStart('#'));
                if (type != null && typeof(T).IsAssignableFrom(type)) return type;
            }

            return typeof(T);
        }
    }

    public sealed class DataServiceClientFormat
    {
        internal string ContentType { get; private set; } = "application/json";

        public Func<IEdmModel> LoadServiceModel { get; set; }

        public void UseJson()
        {
            ContentType = "application/json;odata.metadata=minimal";
        }
    }

    public sealed class DataServiceClientRequestMessage
    {
        private readonly HttpRequestMessage _request;

        internal DataServiceClientRequestMessage(HttpRequestMessage request)
        {
            _request = request;
        }

        public void SetHeader(string headerName, string headerValue)
        {
            _request.Headers.Remove(headerName);
            if (headerValue != null) _request.Headers.TryAddWithoutValidation(headerName, headerValue);
        }
    }

    public sealed class SendingRequest2EventArgs : EventArgs
    {
        internal SendingRequest2EventArgs(DataServiceClientRequestMessage requestMessage)
        {
            RequestMessage = requestMessage;
        }

        public DataServiceClientRequestMessage RequestMessage { get; }
    }

    public sealed class HttpWebResponseMessage
    {
        internal HttpWebResponseMessage(HttpResponseMessage response)
        {
            StatusCode = (int)response.StatusCode;
            Response = new HttpWebResponseStatus(response.ReasonPhrase);
        }

        public int StatusCode { get; }
        public HttpWebResponseStatus Response { get; }
    }

    /// <summary>
    /// The status line of a received response.
    /// </summary>
    public sealed class HttpWebResponseStatus
    {
        internal HttpWebResponseStatus(string statusDescription)
        {
            StatusDescription = statusDescription;
        }

        public string StatusDescription { get; }
    }

    public sealed class ReceivingResponseEventArgs : EventArgs
    {
        internal ReceivingResponseEventArgs(HttpWebResponseMessage responseMessage)
        {
            ResponseMessage = responseMessage;
        }

        public HttpWebResponseMessage ResponseMessage { get; }
    }

    public sealed class QueryOperationResponse
    {
        internal QueryOperationResponse(int statusCode)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; }
    }

    /// <summary>
    /// A query answered with a status other than success.
    /// </summary>
    public sealed class DataServiceQueryException : InvalidOperationException
    {
        public DataServiceQueryException(string message, Exception innerException, QueryOperationResponse response)
            : base(message, innerException)
        {
            Response = response;
        }

        public QueryOperationResponse Response { get; }
    }
}
