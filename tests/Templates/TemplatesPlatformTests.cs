using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Sql;
using SolveLix.CodeCruiser.Export.Templates;

namespace CodeCruiser.Tests.Templates;

public class TemplatesPlatformTests
{
    // The export's TemplateService takes code templates only from controllers of the Code platform;
    // the controller finds the template for an export type by scanning this assembly.
    [Fact]
    public void CodePlatform_FindsTemplateForExport_AndRendersIt()
    {
        var controller = new TemplatesPlatformController();
        Assert.Equal(PlatformTypes.Code, controller.Platform.PlatformType);

        var script = new SqlScriptExport("init", "CREATE TABLE Orders (Id int);");
        var template = controller.TemplatePacks[typeof(SqlScriptExport)].CreateTemplate(script, null);

        Assert.Equal("CREATE TABLE Orders (Id int);", template.TransformText());
    }
}
