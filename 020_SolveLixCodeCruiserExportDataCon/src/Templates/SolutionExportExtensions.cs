/*
 * Converts between the StandardProjects values and the project names of an exported solution, and
 * sorts each value into server or client side. A project name is the solution's NamespacePrefix, a
 * dot and a fixed suffix, and GetStandardProject reverses GetProjectName.
 */
using System;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Templates
{
    public static class SolutionExportExtensions
    {
        /// <summary>
        /// None and any other value not listed throw ArgumentOutOfRangeException, so None must be
        /// handled before calling this.
        /// </summary>
        public static bool IsServerSide(this StandardProjects project)
        {
            switch (project)
            {
                case StandardProjects.Common:
                case StandardProjects.Contracts:
                case StandardProjects.Client:
                case StandardProjects.Console:
                case StandardProjects.ClientContracts:
                case StandardProjects.ClientServicesContracts:
                case StandardProjects.ClientServerServices:
                    return false;
                case StandardProjects.WebApiServer:
                case StandardProjects.WebApi:
                case StandardProjects.WebApiContracts:
                case StandardProjects.WebAngular:
                case StandardProjects.WebApiTests:
                case StandardProjects.WebApiControllers:
                case StandardProjects.WebApiDataAccess:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException(nameof(project), project, null);
            }
        }

        /// <summary>
        /// A project counts as present when the solution returns a non-null project for it.
        /// </summary>
        public static bool IsProjectExists(this ISolutionExport solution, StandardProjects project)
        {
            return solution.GetProject(project)!=null;
        }

        public static string GetProjectName(this ISolutionExport solution, StandardProjects project)
        {
            // The switch expression binds tighter than +, so its suffix is appended whole; with
            // prefix Demo, WebApiControllers gives Demo.WebAPI.Controllers. Unlisted values, None
            // included, throw.
            return solution.NamespacePrefix + "." + project switch
            {
                StandardProjects.Common => "Common",
                StandardProjects.Client => "Client",
                StandardProjects.ClientContracts => "Client.Contracts",
                StandardProjects.ClientServicesContracts => "Client.Services.Contracts",
                StandardProjects.ClientServerServices => "Client.ServerServices",
                StandardProjects.Console => "Console",
                StandardProjects.WebApiServer => "WebApiServer",
                StandardProjects.WebApi => "WebAPI",
                StandardProjects.WebApiControllers => "WebAPI.Controllers",
                StandardProjects.WebApiDataAccess => "WebAPI.DataAccess",
                StandardProjects.Contracts => "Contracts",
                StandardProjects.WebApiContracts => "WebAPI.Contracts",
                StandardProjects.WebApiTests => "WebApi.Tests",
                StandardProjects.WebAngular => "Web.Angular",
                _ => throw new ArgumentOutOfRangeException(nameof(project), project, null),
            };
        }

        public static StandardProjects GetStandardProject(this ISolutionExport solution, string projectName)
        {
            var namespacePrefix = solution.NamespacePrefix;
            // A name outside the prefix, such as Other.Client when the prefix is Demo, gives None
            // rather than throwing.
            if (!projectName.StartsWith(namespacePrefix + "."))
                return StandardProjects.None;
            // Strips the prefix and its dot: for Demo.Client.Contracts the prefix length 4 plus 1
            // removes five characters, leaving Client.Contracts, which maps to ClientContracts.
            projectName = projectName.Remove(0, namespacePrefix.Length + 1);
            // Matching is exact and case-sensitive, except that WebAPI.Tests and WebApi.Tests both
            // map to WebApiTests, so the name GetProjectName builds maps back; any unknown suffix
            // gives None.
            return projectName switch
            {
                "Common" => StandardProjects.Common,
                "Client" => StandardProjects.Client,
                "Client.Contracts" => StandardProjects.ClientContracts,
                "Client.Services.Contracts" => StandardProjects.ClientServicesContracts,
                "Client.ServerServices" => StandardProjects.ClientServerServices,
                "Console" => StandardProjects.Console,
                "WebApiServer" => StandardProjects.WebApiServer,
                "WebAPI" => StandardProjects.WebApi,
                "WebAPI.Controllers" => StandardProjects.WebApiControllers,
                "WebAPI.DataAccess" => StandardProjects.WebApiDataAccess,
                "Contracts" => StandardProjects.Contracts,
                "WebAPI.Contracts" => StandardProjects.WebApiContracts,
                "WebAPI.Tests" => StandardProjects.WebApiTests,
                "WebApi.Tests" => StandardProjects.WebApiTests,
                "Web.Angular" => StandardProjects.WebAngular,
                _ => StandardProjects.None,
            };
        }
    }
}
