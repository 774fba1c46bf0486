/*
 * String constants naming a build pipeline mode: a full build or export only.
 */
namespace SolveLix.CodeCruiser.Service.Contracts.Enums;

public static class BuildTaskPipelineModeConstants
{
    public const string FullBuild = "FullBuild";

    public const string ExportOnly = "ExportOnly";
}
