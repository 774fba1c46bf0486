/*
 * An object that can be suspended, resumed and asked whether it is suspended.
 */
namespace BusinessFramework.Contracts.Interfaces;

public interface ISuspendable
{
	bool Suspended { get; }
	void Suspend();
	void Resume();
}
