/*
 * String constants naming the source of a build task: the site or the desktop.
 */
namespace SolveLix.CodeCruiser.Service.Contracts.Enums;

public static class BuildTaskSourceConstants
{
    public const string Site = "Site";

    public const string Desktop = "Desktop";
}
