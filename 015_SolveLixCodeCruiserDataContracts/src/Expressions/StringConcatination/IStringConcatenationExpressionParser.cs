/*
 * Declares the parser that turns a string-concatenation expression into an
 * ExpressionTemplateParseResult, plus INameHandler in the Export namespace, which maps a name to
 * handled, class, variable and file name forms.
 */
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.StringConcatination
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface IStringConcatenationExpressionParser
    {
        ExpressionTemplateParseResult Parse(string origin);
    }
}

namespace SolveLix.CodeCruiser.Data.Contracts.Export
{
    public interface INameHandler
    {
        string HandleName(string name);

        string ClassName(string name);

        string VariableName(string name);

        string FileName(string name);
    }
}
