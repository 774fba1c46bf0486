/*
 * Untyped key access, for code that does not know the key type.
 */
namespace BusinessFramework.Contracts;

public interface IHasKey
{
    object GetKey();
}
