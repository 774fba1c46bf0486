namespace SolveLix.CodeCruiser.Mcp.Authoring;

/// <summary>
/// The problems validation found in a project; it is valid when there are no errors.
/// </summary>
internal sealed class ValidationReport
{
    public bool IsValid => Errors.Count == 0;

    public List<ValidationReportItem> Errors { get; } = new();

    public List<ValidationReportItem> Warnings { get; } = new();
}

/// <summary>One problem: the artifact, its property and the message.</summary>
internal sealed record ValidationReportItem(string? Item, string? Property, string? Message);
