/*
 * Kinds of target an expression link can refer to; None is zero.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    public enum ExpressionLinkType
    {
        None = 0,
        AsIs,
        Field,
        Parameter,
        Permissions,
        GlobalContextProperty
    }
}
