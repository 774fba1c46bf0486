/*
 * Expression syntaxes; EFStringConcatenation is zero, so an unset value means it.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    public enum ExpressionType
    {
        EFStringConcatenation = 0,

        Plain,

        StringConcatenation
    }
}
