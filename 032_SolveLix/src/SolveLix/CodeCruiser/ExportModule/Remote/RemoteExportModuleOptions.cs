/*
 * Options for the Remote export module: the server URL, certificate handling, a request timeout
 * defaulting to 30000 and the template pack. It also supplies a client id built from the machine
 * and user names; for example, machine M and user U give "M\U".
 */
using System;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.CodeCruiser.Export.Data.Services;

namespace SolveLix.CodeCruiser.ExportModule.Remote;

sealed class RemoteExportModuleOptions : ExportModuleOptions
{
    public string ClientId => Environment.MachineName + "\\" + Environment.UserName;
    public string ClientSecret => Guid.NewGuid().ToString("N");

    public string Url { get; set; }
    public bool AllowAllCertificates { get; set; }
    public int RequestTimeout { get; set; } = 30000;
    public ExportTemplatePackOptions TemplatePack { get; set; } = new ExportTemplatePackOptions();
}
