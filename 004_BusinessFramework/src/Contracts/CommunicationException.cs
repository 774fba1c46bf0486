using System;
using System.Net;

namespace BusinessFramework.Contracts;

/// <summary>
/// A request to the server failed; StatusCode is the HTTP status when one came back, else 0.
/// </summary>
public class CommunicationException : Exception
{
	public CommunicationException(string message) : base(message)
	{
	}

	public CommunicationException(string message, Exception innerException, HttpStatusCode statusCode) : base(message, innerException)
	{
		StatusCode = statusCode;
	}

	public HttpStatusCode StatusCode { get; }
}
