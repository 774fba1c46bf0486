using System.Xml.Linq;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using TemplateBuilder;

namespace SolveLix.CodeCruiser.Export.Services.Export;

/// <summary>
/// Copies the template's Web API server project file. Without Azure modules it drops the Azure
/// package reference, since CopyPackages leaves that package out of the feed.
/// </summary>
internal sealed class WebApiServerCsprojCopyPerformer : ICopyPerformer
{
    private const string AzurePackageId = "BusinessFramework.WebAPI.Common.Azure";

    private readonly ExportConfiguration _configuration;

    public WebApiServerCsprojCopyPerformer(ExportConfiguration configuration)
    {
        _configuration = configuration;
    }

    public bool CanCopy(string sourcePath)
    {
        return sourcePath.EndsWith(".WebApiServer.csproj", StringComparison.OrdinalIgnoreCase);
    }

    public void Copy(string sourcePath, string destinationPath)
    {
        if (_configuration.SolutionExportSettings.ExportAzureModules)
        {
            File.Copy(sourcePath, destinationPath, true);
            return;
        }

        var document = XDocument.Load(sourcePath, LoadOptions.PreserveWhitespace);
        document.Descendants()
            .Where(element => element.Name.LocalName == "PackageReference"
                              && string.Equals((string)element.Attribute("Include"), AzurePackageId, StringComparison.OrdinalIgnoreCase))
            .Remove();
        document.Save(destinationPath);
    }
}
