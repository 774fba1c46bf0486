/*
 * Builds JavaScript code-behind names from an export item's name: a file name from "codeBehind"
 * plus the Pascal-cased name, a class name from "CodeBehind" plus the same, and an import
 * statement joining them.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Data;

public class JsCodeBehindExportHelpers
{
    public static string GetImportCodeBehindStatement(INamedTextTransformExportData scriptObject)
    {
        // The path points into the ./codeBehind/ folder under the file name from the helper below,
        // matching what the JS code-behind export is named.
        return $"import {GetCodeBehindClassName(scriptObject)} from './codeBehind/{GetCodeBehindFileName(scriptObject)}';";
    }

    public static string GetCodeBehindFileName(INamedTextTransformExportData data)
    {
        return WebClientNameHandler.Instance.FileName("codeBehind" + data.Name.ToPascalCase());
    }

    public static string GetCodeBehindClassName(INamedTextTransformExportData data)
    {
        return WebClientNameHandler.Instance.ClassName("CodeBehind" + data.Name.ToPascalCase());
    }
}
