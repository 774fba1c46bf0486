/*
 * Database object that belongs to a parent data object; its settings type is covariant.
 */
namespace SolveLix.Database.Contracts.Objects
{
    public interface IDatabaseDataObjectChild<out TSettings> : IDatabaseObject<TSettings>
    {
        IDatabaseDataObject Parent { get; }
    }
}
