/*
 * Names items for Windows client output: class, general and file names go through HandleName as
 * PascalCase, and only variable names use camelCase. Callers use the shared Instance.
 */
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Data.Contracts.Export;

public sealed class WinClientNameHandler : INameHandler
{
    public static readonly INameHandler Instance = new WinClientNameHandler();

    // Make constructor private
    private WinClientNameHandler()
    {
    }

    #region INameHandler Implementation

    public string HandleName(string name) => name.ToPascalCase();

    public string ClassName(string name) => HandleName(name);

    public string VariableName(string name) => name.ToCamelCase();

    public string FileName(string name) => HandleName(name);

    #endregion INameHandler Implementation
}
