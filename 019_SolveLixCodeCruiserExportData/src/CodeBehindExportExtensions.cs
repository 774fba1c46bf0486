/*
 * Adds a fluent extension that wraps any named text-transform export item in a C# code-behind
 * export.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data;

public static class CodeBehindExportExtensions
{
    public static CodeBehindExport<T> ToCodeBehind<T>(this T data) where T : INamedTextTransformExportData
    {
        return new CodeBehindExport<T>(data);
    }
}
