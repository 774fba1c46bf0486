/*
 * Schema settings that add only a Clone method to the common settings.
 */
namespace SolveLix.Database.Contracts.Objects
{
    public interface IDatabaseSchemaSettings : IDatabaseObjectSettings
    {
        IDatabaseSchemaSettings Clone();
    }
}
