/*
 * Builds outcome objects for domain actions: a result type plus an optional message and details,
 * and in the generic form a typed Data payload. The static factories create a new instance on
 * every call, so callers can change a returned result without touching any other. Exception
 * results are failures whose Message is the exception's message and whose Details come from
 * StringHelper. ToResult and Copy turn a non-generic result into a generic one, keeping type,
 * message and details while Data becomes the supplied value or default(T).
 */
using System;
using BusinessFramework.Contracts.Utils;


namespace BusinessFramework.Contracts.Actions;

public class DomainActionResult
{
	public static DomainActionResult DefaultSuccess
	{
		get
		{
			return new DomainActionResult()
			{
				Type = DomainActionResultType.Success
			};
		}
	}

	public static DomainActionResult DefaultCanceled
	{
		get
		{
			return new DomainActionResult()
			{
				Type = DomainActionResultType.Canceled
			};
		}
	}

	public static DomainActionResult Fail(string message, string details = null)
	{
		return new DomainActionResult
		{
			Type = DomainActionResultType.Fail,
			Message = message,
			Details = details
		};
	}

	public static DomainActionResult Exception(Exception exception)
	{
		// The exception must be non-null, because its Message is read before any formatting.
		return Fail(exception.Message, GetExceptionDetails(exception));
	}

	protected static string GetExceptionDetails(Exception exception)
	{
		return StringHelper.ExceptionToString(exception);
	}

	public static DomainActionResult Copy(DomainActionResult origin)
	{
		return new DomainActionResult
		{
			Type = origin.Type,
			Message = origin.Message,
			Details = origin.Details
		};
	}

	public static DomainActionResult Success(string message, string details = null)
	{
		return new DomainActionResult
		{
			Type = DomainActionResultType.Success,
			Message = message,
			Details = details
		};
	}

	public DomainActionResultType Type { get; set; }
	public string Message { get; set; }
	public string Details { get; set; }

	public DomainActionResult<T> ToResult<T>()
	{
		// The non-generic result has no payload, so Data in the copy is default(T).
		return DomainActionResult<T>.Copy(this);
	}
}

public class DomainActionResult<T> : DomainActionResult
{
	public static new DomainActionResult<T> DefaultSuccess
	{
		get
		{
			return new DomainActionResult<T>()
			{
				Type = DomainActionResultType.Success
			};
		}
	}

	public static new DomainActionResult<T> DefaultCanceled
	{
		get
		{
			return new DomainActionResult<T>()
			{
				Type = DomainActionResultType.Canceled
			};
		}
	}

	/// <summary>
	/// The 'new' factories hide the base ones so that calls through the generic type return
	/// DomainActionResult&lt;T&gt;. Failures built without data carry default(T), for example null
	/// for a reference type or 0 for int.
	/// </summary>
	public static new DomainActionResult<T> Fail(string message, string details = null)
	{
		return Fail(message, default(T), details);
	}

	public static new DomainActionResult<T> Exception(Exception exception)
	{
		return Fail(exception.Message, default(T), GetExceptionDetails(exception));
	}

	public static DomainActionResult<T> Fail(string message, T data, string details = null)
	{
		return new DomainActionResult<T>
		{
			Type = DomainActionResultType.Fail,
			Message = message,
			Details = details,
			Data = data
		};
	}

	public static new DomainActionResult<T> Success(string message, string details = null)
	{
		return Success(message, default(T), details);
	}

	public static DomainActionResult<T> Success(T data, string message = null, string details = null)
	{
		return new DomainActionResult<T>
		{
			Type = DomainActionResultType.Success,
			Message = message,
			Details = details,
			Data = data
		};
	}

	public static DomainActionResult<T> Success(string message, T data, string details = null)
	{
		return new DomainActionResult<T>
		{
			Type = DomainActionResultType.Success,
			Message = message,
			Details = details,
			Data = data
		};
	}

	/// <summary>
	/// Accepts a result of any type, generic or not. Data is default(T) unless it is passed to the
	/// two-argument overload, so an origin's own Data is never carried over.
	/// </summary>
	public static DomainActionResult<T> Copy(DomainActionResult origin)
	{
		return Copy(origin, default(T));
	}

	public static DomainActionResult<T> Copy(DomainActionResult origin, T data)
	{
		return new DomainActionResult<T>
		{
			Type = origin.Type,
			Message = origin.Message,
			Details = origin.Details,
			Data = data
		};
	}

	public T Data { get; set; }
}
