/*
 * Subclasses the IdentityModel OAuth2 token client only to expose the HttpClient it sends requests
 * through. Each constructor passes its arguments unchanged to the matching base constructor.
 */
using System;
using System.Net.Http;

namespace BusinessFramework.Client.Connection
{
    public sealed class AdvOAuth2Client : Thinktecture.IdentityModel.Client.OAuth2Client
    {
        /// <summary>
        /// Returns the base class's protected _client reference, so any header or setting changed
        /// here also applies to the token requests this client sends.
        /// </summary>
        public HttpClient HttpClient {
            get {
                return _client;
            }
        }
        public AdvOAuth2Client(Uri address) : base(address)
		{
		}
		public AdvOAuth2Client(Uri address, HttpMessageHandler innerHttpClientHandler) : base(address, innerHttpClientHandler)
		{
		}
		/// <summary>
		/// The style defaults to basic authentication when the caller omits it.
		/// </summary>
		public AdvOAuth2Client(Uri address, string clientId, string clientSecret, ClientAuthenticationStyle style = ClientAuthenticationStyle.BasicAuthentication) : base(address, clientId, clientSecret, style)
		{
		}
		public AdvOAuth2Client(Uri address, string clientId, string clientSecret, HttpMessageHandler innerHttpClientHandler, ClientAuthenticationStyle style = ClientAuthenticationStyle.BasicAuthentication) : base(address, clientId, clientSecret, innerHttpClientHandler, style)
		{
		}
	}
}
