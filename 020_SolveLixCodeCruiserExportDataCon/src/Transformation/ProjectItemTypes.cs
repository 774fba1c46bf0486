/*
 * Item kinds an exported file gets in a project, named like MSBuild items such as Compile; None,
 * as 0, is the default.
 */
namespace SolveLix.CodeCruiser.Export.Data.Contracts.Transformation
{
    public enum ProjectItemTypes
    {
        None,
        ApplicationDefinition,
        CodeAnalysisDictionary,
        Compile,
        Content,
        DesignData,
        DesignDataWithDesignTimeCreatableTypes,
        EmbeddedResource,
        EntityDeploy,
        Page,
        Resource,
        SplashScreen
    }   
}
