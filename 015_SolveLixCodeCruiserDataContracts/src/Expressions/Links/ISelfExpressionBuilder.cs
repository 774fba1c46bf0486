namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.Links
{
    /// <summary>
    /// This interface is for an expression link which will build the whole expression back by itself.  This can be used
    /// for complex expressions.
    /// </summary>
    public interface ISelfExpressionBuilder
    {
        /// <summary>
        /// Build the entire comparison expression dynamically.   
        /// </summary>
        /// <param name="member">Member being used</param>
        /// <param name="operator">Operator</param>
        /// <param name="value">Value</param>
        string BuildExpression(ExpressionLink member, FilterOperator @operator, object value);
    }
}
