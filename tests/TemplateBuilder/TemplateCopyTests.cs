/*
 * Builds a small template tree on disk and runs the copy pipeline over it. The pipeline copies
 * with __Name__ markers renamed in paths and one project folder excluded, replaces markers in file
 * contents, removes .replaceignore markers, then fixes the solution. The assertions check what
 * each stage left in the output.
 */
using TemplateBuilder;

namespace CodeCruiser.Tests.TemplateBuilder;

public class TemplateCopyTests
{
    /// <summary>
    /// A two-project solution with CRLF line endings; the Client project's GUID 2222… appears in
    /// its Project entry and in its Global build line, so the test can check both are removed.
    /// </summary>
    private const string Sln =
        "Project(\"{9A19103F-16F7-4668-BE54-9A1E7A4F7556}\") = \"__AppName__.Api\", \"__AppName__.Api\\__AppName__.Api.csproj\", \"{11111111-1111-1111-1111-111111111111}\"\r\nEndProject\r\n" +
        "Project(\"{9A19103F-16F7-4668-BE54-9A1E7A4F7556}\") = \"__AppName__.Client\", \"__AppName__.Client\\__AppName__.Client.csproj\", \"{22222222-2222-2222-2222-222222222222}\"\r\nEndProject\r\n" +
        "Global\r\n\t\t{11111111-1111-1111-1111-111111111111}.Debug|Any CPU.Build.0 = Debug|Any CPU\r\n\t\t{22222222-2222-2222-2222-222222222222}.Debug|Any CPU.Build.0 = Debug|Any CPU\r\nEndGlobal\r\n";

    // Same steps as SolutionExportTemplateService.CopyTemplate.
    [Fact]
    public void CopyTemplate_RenamesAndReplacesMarkers_SkipsIgnoredAndExcluded_FixesSolution()
    {
        using var temp = new TempFolder();
        temp.Write(@"tpl/Sources/__SlnName__.sln", Sln);
        temp.Write(@"tpl/Sources/__AppName__.Api/__AppName__.Api.csproj", "<RootNamespace>__AppName__</RootNamespace><Port>__WebApiPort__</Port>");
        temp.Write(@"tpl/Sources/__AppName__.Api/lib/lib.js", "var x = '__AppName__';");
        // An empty .replaceignore in lib; the assertions expect lib.js to keep its marker text and
        // this marker file to be gone from the output.
        temp.Write(@"tpl/Sources/__AppName__.Api/lib/.replaceignore", "");
        temp.Write(@"tpl/Sources/__AppName__.Client/__AppName__.Client.csproj", "<Project />");
        var template = temp.Combine("tpl");
        var destination = temp.Combine("out");
        var parameters = new Dictionary<string, string> { { "AppName", "Acme" }, { "SlnName", "AcmeSln" }, { "WebApiPort", "5000" } };

        // The excluded path is given in template form (__AppName__.Client), before renaming; the
        // output is expected to have no Acme.Client folder.
        new SolutionCopyManager(
            new TemplateCopyManager(template, destination, new CopyPerformerFactory(), [Path.Combine(template, "Sources", "__AppName__.Client")]),
            parameters, false).Copy();
        // GetSkippedPaths reads the copied markers in the destination, so it must run after Copy
        // and before RemoveMarkers deletes them.
        var manager = new TemplateReplacementManager(destination, parameters, false, MarkerFilesManager.GetSkippedPaths(destination, ".replaceignore"));
        manager.ProcessReplacementTemplates();
        manager.Replace();
        MarkerFilesManager.RemoveMarkers(destination, ".replaceignore");
        // Runs last, over the already renamed AcmeSln.sln; it is expected to drop the excluded
        // Client project's entry and its GUID lines while keeping the Api entry.
        SolutionFixer.FixAllSolutions(destination);

        var api = Path.Combine(destination, "Sources", "Acme.Api");
        Assert.Equal("<RootNamespace>Acme</RootNamespace><Port>5000</Port>", File.ReadAllText(Path.Combine(api, "Acme.Api.csproj")));
        // Still the raw marker: replacement skipped lib, though the file was copied into the
        // renamed Acme.Api folder.
        Assert.Equal("var x = '__AppName__';", File.ReadAllText(Path.Combine(api, "lib", "lib.js")));
        Assert.False(File.Exists(Path.Combine(api, "lib", ".replaceignore")));
        Assert.False(Directory.Exists(Path.Combine(destination, "Sources", "Acme.Client")));
        var sln = File.ReadAllText(Path.Combine(destination, "Sources", "AcmeSln.sln"));
        Assert.Contains("Acme.Api\\Acme.Api.csproj", sln);
        Assert.DoesNotContain("Client", sln);
        Assert.DoesNotContain("22222222", sln);
    }
}
