/*
 * Builds status objects that report an action's outcome type, a message and optional details, and
 * the generic subclass adds a typed Data payload. Factory methods set Type. Exception turns an
 * exception's Message into Message and its StringHelper text into Details. Copy and ToResult move
 * the three common fields onto a new generic result, whose Data is default unless a value is
 * passed.
 */
using System;
using BusinessFramework.Contracts.Utils;

namespace BusinessFramework.Contracts.Actions
{
	public class ActionResult
	{
		/// <summary>
		/// Each read builds a new instance, so a caller can change the returned object without
		/// affecting later reads.
		/// </summary>
		public static ActionResult DefaultSuccess => new ActionResult { Type = ActionResultType.Success };
		public static ActionResult DefaultCanceled => new ActionResult { Type = ActionResultType.Canceled };

		public static ActionResult Fail(string message, string details = null)
		{
			return new ActionResult { Type = ActionResultType.Fail, Message = message, Details = details };
		}

		/// <summary>
		/// The exception must not be null, since its Message is read directly.
		/// </summary>
		public static ActionResult Exception(Exception exception)
		{
			return Fail(exception.Message, GetExceptionDetails(exception));
		}

		protected static string GetExceptionDetails(Exception exception)
		{
			return StringHelper.ExceptionToString(exception);
		}

		public static ActionResult Copy(ActionResult origin)
		{
			return new ActionResult
			{
				Type = origin.Type,
				Message = origin.Message,
				Details = origin.Details,
			};
		}

		public static ActionResult Success(string message, string details = null)
		{
			return new ActionResult { Type = ActionResultType.Success, Message = message, Details = details };
		}

		public ActionResultType Type { get; set; }
		public string Message { get; set; }
		public string Details { get; set; }

		/// <summary>
		/// Data on the returned result is default(T), because this goes through the single-argument
		/// Copy.
		/// </summary>
		public ActionResult<T> ToResult<T>()
		{
			return ActionResult<T>.Copy(this);
		}
	}

	public sealed class ActionResult<T> : ActionResult
	{
		public new static ActionResult<T> DefaultSuccess => new ActionResult<T> { Type = ActionResultType.Success };
		public new static ActionResult<T> DefaultCanceled => new ActionResult<T> { Type = ActionResultType.Canceled };

		/// <summary>
		/// Hides the base factory so calls through ActionResult&lt;T&gt; return the generic type,
		/// with Data left at default(T).
		/// </summary>
		public new static ActionResult<T> Fail(string message, string details = null)
		{
			return Fail(message, default, details);
		}

		public new static ActionResult<T> Exception(Exception exception)
		{
			return Fail(exception.Message, default(T), GetExceptionDetails(exception));
		}

		public static ActionResult<T> Fail(string message, T data, string details = null)
		{
			return new ActionResult<T> { Type = ActionResultType.Fail, Message = message, Details = details, Data = data };
		}

		public new static ActionResult<T> Success(string message, string details = null)
		{
			return Success(message, default, details);
		}

		public static ActionResult<T> Success(T data, string message = null, string details = null)
		{
			return new ActionResult<T> { Type = ActionResultType.Success, Message = message, Details = details, Data = data };
		}

		public static ActionResult<T> Success(string message, T data, string details = null)
		{
			return new ActionResult<T> { Type = ActionResultType.Success, Message = message, Details = details, Data = data };
		}

		/// <summary>
		/// Data is reset to default(T) and not taken from origin, even when origin is itself an
		/// ActionResult&lt;T&gt;.
		/// </summary>
		public new static ActionResult<T> Copy(ActionResult origin)
		{
			return Copy(origin, default);
		}

		public static ActionResult<T> Copy(ActionResult origin, T data)
		{
			return new ActionResult<T>
			{
				Type = origin.Type,
				Message = origin.Message,
				Details = origin.Details,
				Data = data,
			};
		}

		public T Data { get; set; }
	}
}
