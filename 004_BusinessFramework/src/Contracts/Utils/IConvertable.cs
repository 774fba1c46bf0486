/*
 * An object that converts itself to a T; T is covariant.
 */
namespace BusinessFramework.Contracts.Utils;

public interface IConvertable<out T>
{
    T Convert();
}
