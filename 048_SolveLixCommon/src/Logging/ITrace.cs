namespace SolveLix.Common.Logging
{
    /// <summary>
    /// Plain text output of a long running job (export, cleanup, import), shown to the user.
    /// </summary>
    public interface ITrace
    {
        void Write(string message);

        /// <summary>
        /// A null or empty message writes only a line break.
        /// </summary>
        void WriteLine(string message = null);
    }

    /// <summary>
    /// Trace that drops everything; used where the caller passed none.
    /// </summary>
    public sealed class EmptyTrace : ITrace
    {
        public static readonly EmptyTrace Instance = new EmptyTrace();

        private EmptyTrace()
        {
        }

        public void Write(string message)
        {
        }

        public void WriteLine(string message = null)
        {
        }
    }

    public static class TraceExtensions
    {
        /// <summary>
        /// Writes the opening line of a section, e.g. "==> Cleaning".
        /// </summary>
        public static void WriteStartHeader(this ITrace trace, string title) => trace.WriteLine($"==> {title}");

        /// <summary>
        /// Writes the closing line of a section, e.g. "<== Cleaning", then an empty line.
        /// </summary>
        public static void WriteEndHeader(this ITrace trace, string title)
        {
            trace.WriteLine($"<== {title}");
            trace.WriteLine();
        }
    }
}
