/*
 * Enumerates keys whose values count up from 0 in declaration order, so NullConfig is 0 and
 * StuffKernelKey is 22; inserting or reordering members shifts every later value.
 */
namespace SolveLix.CodeCruiser.Services.Contracts.Configuration
{
    public enum Defines
    {
        NullConfig,
        DataStorage,
        FormsConfig,
        ConsoleConfig,
        WebServiceConfig,
        WinServiceConfig,
        CustomConfig,
        StuffConfig,
        RecentSolutions,
        FormsSection,
        ConsoleSection,
        WebServiceSection,
        WinServiceSection,
        CustomSection,
        RootFolder,
        LogsFolder,
        DataFolder,
        ProjectsFolder,
        ConfigurationFolder,
        SolutionLayoutFolder,
        DualBootKey,
        NullKernelKey,
        StuffKernelKey
    }
}
