using System.Text.Json;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Resources;
using SolveLix.CodeCruiser.Export.Data.Sql;
using SolveLix.CodeCruiser.Export.Data.WebAngular;
using SolveLix.CodeCruiser.Export.Data.WebAngular.Screens;
using SolveLix.CodeCruiser.Export.Templates;
using SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular;
using SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Screens;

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

    // A screen's markup for the web client: a tab layout is written as the tabs section that holds
    // its tabs, not as one more tab.
    [Fact]
    public void WebScreenMarkup_WritesATabLayoutAsTabs()
    {
        var screen = new Screen { Name = "Orders" };
        screen.Content.AddItem(ScreenItemType.TabLayout).Name = "Details";
        var template = new ScreenWebTemplateTemplate { ScriptObject = new ScreenWebTemplateExport(screen) };

        Assert.Contains("<cc-section-tabs class=\"ui-tabs\" name=\"Details\">", template.TransformText());
    }
}
