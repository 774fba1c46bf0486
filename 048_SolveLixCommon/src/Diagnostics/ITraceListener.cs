namespace SolveLix.Common.Diagnostics
{
    /// <summary>
    /// Receives trace text, for example to show it in a view.
    /// </summary>
    public interface ITraceListener
    {
        void Write(string message);

        void WriteLine(string message);

        void Clear();
    }
}
