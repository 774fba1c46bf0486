/*
 * Names items for web client output: classes get PascalCase, while names, variables and file names
 * all get camelCase. Callers use the shared Instance because the constructor is private.
 */
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Data.Contracts.Export;

public sealed class WebClientNameHandler : INameHandler
{
    public static readonly INameHandler Instance = new WebClientNameHandler();

    // Make constructor private
    private WebClientNameHandler()
    {
    }

    #region INameHandler Implementation

    public string HandleName(string name) => name.ToCamelCase();

    public string ClassName(string name) => name.ToPascalCase();

    public string VariableName(string name) => name.ToCamelCase();

    public string FileName(string name) => name.ToCamelCase();

    #endregion INameHandler Implementation
}
