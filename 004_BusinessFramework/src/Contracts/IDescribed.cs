/*
 * Anything that exposes a read-only text description.
 */
namespace BusinessFramework.Contracts;

public interface IDescribed
{
	string Description { get; }
}
