/*
 * Adds a typed, covariant Id to the typed key contract.
 */
namespace BusinessFramework.Contracts;

public interface IHasId<out T> : IHasKey<T>
{
    T Id { get; }
}
