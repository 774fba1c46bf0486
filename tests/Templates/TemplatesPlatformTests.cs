using System.Text.Json;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Resources;
using SolveLix.CodeCruiser.Export.Data.Sql;
using SolveLix.CodeCruiser.Export.Data.WebAngular;
using SolveLix.CodeCruiser.Export.Templates;
using SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular;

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

    // The web client's string file is JSON: a text with quotes and a line break stays one value.
    [Fact]
    public void WebStringResources_AreValidJson_ForMultiLineText()
    {
        var resources = new ResourcesContainer("Shop");
        resources.AddResource(new object(), "Screens", "OrderHint", "Press \"Save\".\r\nThen close.");
        var template = new ResourceDictionaryTemplate { ScriptObject = new StringResourceExport(resources, "en") };

        var json = JsonDocument.Parse(template.TransformText()).RootElement;

        Assert.Equal("Press \"Save\".\r\nThen close.", json.EnumerateObject().Single().Value.GetString());
    }
}
