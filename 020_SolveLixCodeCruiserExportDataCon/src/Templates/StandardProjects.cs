/*
 * Names the standard target projects. ITemplateExportContext looks up type managers, global
 * contexts and permissions for each member, and None, as 0, is the default.
 */
namespace SolveLix.CodeCruiser.Export.Data.Contracts.Templates
{
 
    public enum StandardProjects
    {
        None = 0,
        Common = 1,
        Contracts =  2,
        Client = 3,
        Console = 4,
        WebApiServer = 5,
        WebApi = 6,
        WebApiContracts = 7,
        WebAngular = 8,
        WebApiTests = 9,
        WebApiControllers = 10,
        WebApiDataAccess = 11,
        ClientContracts = 12,
        ClientServicesContracts = 13,
        ClientServerServices = 14,
    }
}
