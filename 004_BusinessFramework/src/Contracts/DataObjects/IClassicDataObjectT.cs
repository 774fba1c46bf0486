namespace BusinessFramework.Contracts.DataObjects;

/// <summary>
/// Data object keyed by an Id.
/// </summary>
public interface IClassicDataObject<out TId> : IClassicDataObject, IHasKey<TId>
{
}
