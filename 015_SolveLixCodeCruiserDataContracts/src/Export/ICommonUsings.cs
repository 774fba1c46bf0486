/*
 * Read-only strings, one for each generated code area: common metadata, client resources, server
 * and client action services and their interfaces, global contexts and their interfaces, file
 * data, file links, entities, entity keys, custom types, enum types and screens.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Export
{
    public interface ICommonUsings
    {
        string CommonMetadata { get; }
        string WinClientCommonResources { get; }
        string ServerActionServices { get; }
        string ServerActionServiceInterfaces { get; }
        string ClientActionServices { get; }
        string ClientActionServiceInterfaces { get; }
        string ServerGlobalContexts { get; }
        string ServerGlobalContextInterfaces { get; }
        string ClientGlobalContexts { get; }
        string ClientGlobalContextInterfaces { get; }
        string FileData { get; }
        string FileLink { get; }
        string Entities { get; }
        string EntityKeys { get; }
        string CustomTypes { get; }
        string EnumTypes { get; }
        string Screens { get; }
    }
}
