using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.Json;

namespace BusinessFramework.Contracts.Http
{
	/// <summary>
	/// Reads server responses: status checks and JSON bodies (web defaults: camelCase, any case
	/// on read).
	/// </summary>
	public static class RequestHelper
	{
		public static readonly JsonSerializerOptions DefaultOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web);

		/// <summary>
		/// Throws a CommunicationException with the status and the body text for an error status.
		/// </summary>
		public static void EnsureSuccessStatusCode(HttpResponseMessage response)
		{
			if (response.IsSuccessStatusCode)
				return;
			var body = response.Content?.ReadAsStringAsync().Result;
			var message = $"{(int)response.StatusCode} {response.ReasonPhrase}";
			throw new CommunicationException(string.IsNullOrWhiteSpace(body) ? message : message + ": " + body, null, response.StatusCode);
		}

		public static T Deserialize<T>(HttpResponseMessage response, JsonSerializerOptions settings = null)
		{
			EnsureSuccessStatusCode(response);
			return Deserialize<T>(response.Content.ReadAsStringAsync().Result, settings);
		}

		public static T Deserialize<T>(string json, JsonSerializerOptions settings = null)
		{
			return string.IsNullOrWhiteSpace(json) ? default : JsonSerializer.Deserialize<T>(json, settings ?? DefaultOptions);
		}

		/// <summary>
		/// The first transport failure (HTTP request, socket, web exception) in the chain, or null.
		/// </summary>
		public static Exception TryGetWebException(Exception exception)
		{
			if (exception is AggregateException aggregate)
			{
				foreach (var inner in aggregate.Flatten().InnerExceptions)
				{
					var found = TryGetWebException(inner);
					if (found != null)
						return found;
				}
				return null;
			}
			for (var e = exception; e != null; e = e.InnerException)
			{
				if (e is HttpRequestException || e is WebException || e is SocketException)
					return e;
			}
			return null;
		}
	}
}
