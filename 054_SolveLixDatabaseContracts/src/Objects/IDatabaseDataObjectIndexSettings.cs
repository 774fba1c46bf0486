/*
 * Index settings with a settable IsObjectKey flag and a Clone method.
 */
namespace SolveLix.Database.Contracts.Objects
{
    public interface IDatabaseDataObjectIndexSettings : IDatabaseObjectSettings
    {
        bool IsObjectKey { get; set; }

        IDatabaseDataObjectIndexSettings Clone();
    }
}
