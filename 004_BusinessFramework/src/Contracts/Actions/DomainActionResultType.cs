/*
 * Outcome kinds. None is zero, which is the value when Type is never set.
 */
namespace BusinessFramework.Contracts.Actions;

public enum DomainActionResultType
{
	None,
	Success,
	Fail,
	Canceled,
}
