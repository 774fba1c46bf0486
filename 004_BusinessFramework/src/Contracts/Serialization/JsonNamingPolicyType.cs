/*
 * Named choices of JSON naming policy, from default through upper kebab case.
 */
namespace BusinessFramework.Contracts.Serialization;

public enum JsonNamingPolicyType
{
	Default,
	CamelCase,
	SnakeCaseLower,
	SnakeCaseUpper,
	KebabCaseLower,
	KebabCaseUpper
}
