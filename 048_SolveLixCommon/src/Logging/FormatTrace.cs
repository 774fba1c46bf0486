namespace SolveLix.Common.Logging
{
    /// <summary>
    /// Trace that passes each message through a format to an inner trace; "{0}" stands for the
    /// message, e.g. "{0}. Entity 'Order'" names the item a cleanup message belongs to.
    /// </summary>
    public sealed class FormatTrace : ITrace
    {
        private readonly ITrace _trace;
        private readonly string _format;

        public FormatTrace(ITrace trace, string format)
        {
            _trace = trace;
            _format = format;
        }

        public void Write(string message) => _trace.Write(string.Format(_format, message));

        public void WriteLine(string message = null) =>
            _trace.WriteLine(string.IsNullOrEmpty(message) ? message : string.Format(_format, message));
    }
}
