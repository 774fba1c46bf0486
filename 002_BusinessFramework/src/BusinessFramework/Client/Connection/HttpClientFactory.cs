/*
 * Creates HttpClient instances that all share one timeout and one Accept-Language culture, both
 * fixed when the factory is constructed. It also decides whether an exception from a remote call
 * means the session was lost, which it does only when the exception reports HTTP 401.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Contracts;
using Microsoft.OData.Client;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

namespace BusinessFramework.Client.Connection
{
    public class HttpClientFactory : IHttpClientFactory
    {
        private string Culture { get; }
        public TimeSpan Timeout { get; }
        /// <summary>
        /// Uses a default timeout of 30 seconds.
        /// </summary>
        public HttpClientFactory(string culture)
            : this(culture, 30)
        {
        }

        /// <summary>
        /// The timeout is given in whole seconds; for example, 45 becomes a TimeSpan of 00:00:45.
        /// </summary>
        public HttpClientFactory(string culture, int timeout)
        {
            Timeout = TimeSpan.FromSeconds(timeout);
            Culture = culture;
        }

        public HttpClient Create()
        {
            var client = new HttpClient { Timeout = Timeout };
            SetAcceptLanguage(client);
            return client;
        }

        /// <summary>
        /// Adds to the existing header values rather than replacing them, so calling this twice on
        /// one client sends the culture twice.
        /// </summary>
        public void SetAcceptLanguage(HttpClient httpClient)
        {
            httpClient.DefaultRequestHeaders.AcceptLanguage.Add(
                new StringWithQualityHeaderValue(Culture));
        }

        /// <summary>
        /// Only two exception types are checked; any other exception, including null, returns
        /// false.
        /// </summary>
        public bool IsSessionLost(Exception exc)
        {
            if (exc is CommunicationException communicationException)
            {
                if (communicationException.StatusCode == HttpStatusCode.Unauthorized)
                {
                    return true;
                }

                return false;
            }

            if (exc is DataServiceQueryException dataServiceQueryException)
            {
                // The OData response gives its status as an int, so it is compared with 401
                // directly.
                if (dataServiceQueryException.Response.StatusCode == 401)
                {
                    return true;
                }

                return false;
            }

            return false;
        }
    }
}
