using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.WebAngular.PackageJson
{
    /// <summary>
    /// A package.json of the browser client; its dependencies are written as JSON members, one a
    /// line, without a trailing comma.
    /// </summary>
    [JsonExportImportFormat]
    public abstract class PackageJsonExport : NamedTextTransformExportData
    {
        private readonly IReadOnlyDictionary<string, string> _packages;

        protected PackageJsonExport(bool useCdn, IReadOnlyDictionary<string, string> packages) : base("package")
        {
            UseCdn = useCdn;
            _packages = packages;
        }

        public bool UseCdn { get; }

        public string GetPackages() => string.Join(",\r\n", _packages.Select(p => $"    \"{p.Key}\": \"{p.Value}\""));
    }

    /// <summary>
    /// package.json of the Angular client, with the scripts of the chosen hybrid shells.
    /// </summary>
    public sealed class MainPackageJsonExport : PackageJsonExport
    {
        public MainPackageJsonExport(bool exportCordova, bool exportElectron, bool useCdn) : base(useCdn, new Dictionary<string, string>
        {
            ["@angular/common"] = "^22.0.8",
            ["@angular/compiler"] = "^22.0.8",
            ["@angular/core"] = "^22.0.8",
            ["@angular/forms"] = "^22.0.8",
            ["@angular/platform-browser"] = "^22.0.8",
            ["@angular/router"] = "^22.0.8",
            ["rxjs"] = "^7.8.2",
            ["tslib"] = "^2.8.1",
            ["zone.js"] = "^0.15.1"
        })
        {
            ExportCordova = exportCordova;
            ExportElectron = exportElectron;
        }

        public bool ExportCordova { get; }
        public bool ExportElectron { get; }
    }

    /// <summary>
    /// package.json of the Electron shell that packages the built client.
    /// </summary>
    public sealed class PackageJsonElectronExport : PackageJsonExport
    {
        public PackageJsonElectronExport(bool useCdn) : base(useCdn, new Dictionary<string, string>
        {
            ["electron-packager"] = "^17.1.2",
            ["electron-prebuilt"] = "^1.4.13"
        })
        {
        }
    }

    /// <summary>
    /// package.json of the Cordova shell with the Android and browser platforms its scripts add.
    /// </summary>
    public sealed class PackageJsonCordovaExport : PackageJsonExport
    {
        public PackageJsonCordovaExport(bool useCdn) : base(useCdn, new Dictionary<string, string>
        {
            ["cordova-android"] = "^14.0.1",
            ["cordova-browser"] = "^7.0.0"
        })
        {
        }
    }
}
