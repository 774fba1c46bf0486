/*
 * Contract that exposes a single, read-only, untyped Data object.
 */
namespace BusinessFramework.Contracts;

public interface IJsonUri
{
    object Data { get; }
}
