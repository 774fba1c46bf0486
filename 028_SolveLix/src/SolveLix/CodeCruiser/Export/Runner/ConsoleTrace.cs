namespace SolveLix.CodeCruiser.Export.Runner
{
    using System;

    using SolveLix.Common.Logging;

    /// <summary>
    /// Export trace of a console run: the text goes to standard output.
    /// </summary>
    public sealed class ConsoleTrace : ITrace
    {
        public void Write(string message) => Console.Write(message);

        public void WriteLine(string message = null) => Console.WriteLine(message);
    }
}
