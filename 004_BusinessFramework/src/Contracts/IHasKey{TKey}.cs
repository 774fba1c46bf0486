/*
 * Typed key contract whose GetKey hides the untyped one, so implementers must provide both.
 */
namespace BusinessFramework.Contracts;

public interface IHasKey<out TKey> : IHasKey
{
    TKey GetKey();
}
