using System;

namespace SolveLix.Common.Monads
{
    /// <summary>
    /// Outcome of an operation that gives no value: success, or failure with an error text.
    /// </summary>
    public sealed class Result
    {
        private readonly string _error;

        private Result(string error)
        {
            _error = error;
        }

        public static Result Success() => new Result(null);

        public static Result Fail(string error) => new Result(error ?? string.Empty);

        public TResult Match<TResult>(Func<TResult> success, Func<string, TResult> fail) =>
            _error == null ? success() : fail(_error);
    }

    /// <summary>
    /// Outcome of an operation: a value on success, or an error text.
    /// </summary>
    public sealed class Result<T>
    {
        private readonly T _value;
        private readonly string _error;

        private Result(T value, string error)
        {
            _value = value;
            _error = error;
        }

        public static Result<T> Success(T value) => new Result<T>(value, null);

        public static Result<T> Fail(string error) => new Result<T>(default, error ?? string.Empty);

        public TResult Match<TResult>(Func<T, TResult> success, Func<string, TResult> fail) =>
            _error == null ? success(_value) : fail(_error);
    }
}
