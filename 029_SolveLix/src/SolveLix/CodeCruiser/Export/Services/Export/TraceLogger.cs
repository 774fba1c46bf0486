using SolveLix.Common.Logging;

namespace SolveLix.CodeCruiser.Export.Services.Export;

/// <summary>
/// Logger of one export run: each message goes to the export trace as "Severity: message".
/// </summary>
internal sealed class TraceLogger : BaseLogger
{
    private readonly ITrace _trace;

    public TraceLogger(ITrace trace)
    {
        _trace = trace;
    }

    public override void Write(LoggerMessage message)
    {
        _trace.WriteLine(string.IsNullOrEmpty(message.AdditionalInfo)
            ? $"{message.Severity}: {message.Message}"
            : $"{message.Severity}: {message.Message} ({message.AdditionalInfo})");
    }

    public override void Dispose()
    {
    }
}
