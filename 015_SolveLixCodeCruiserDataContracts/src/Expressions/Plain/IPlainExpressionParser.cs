/*
 * Parses a plain expression string into a PlainParseResult; carries the singleton
 * ResolveDependency attribute.
 */
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.Plain
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface IPlainExpressionParser
    {
        PlainParseResult Parse(string origin);
    }
}
