/*
 * Severity levels running from Critical at zero to Verbose at four; lower values are more severe.
 */
namespace BusinessFramework;

public enum Severity
{
	Critical = 0,
	Error = 1,
	Warning = 2,
	Informational = 3,
	Verbose = 4,
}
