/*
 * Builds ExpressionContext instances from a left member handler and an optional right-hand link
 * handler. The sealed implementation stores a construction delegate and invokes it on each Create,
 * so each call yields whatever that delegate builds.
 */
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using System;
using ExpressionHandler = System.Func<string, SolveLix.CodeCruiser.Data.Contracts.Expressions.ExpressionLink>;


namespace SolveLix.CodeCruiser.Data.Contracts.DataFilter
{
    public interface IExpressionContextFactory
    {
        ExpressionContext Create(
            ExpressionHandler leftHandler,
            ExpressionHandler rightLinkHandler = null
        );
    }

    sealed class ExpressionContextFactory : IExpressionContextFactory
    {
        private readonly Func<ExpressionHandler, ExpressionHandler, ExpressionContext> _method;
        public ExpressionContextFactory(Func<ExpressionHandler, ExpressionHandler, ExpressionContext> method)
        {
            this._method = method;
        }

        public ExpressionContext Create(
            ExpressionHandler leftHandler,
            ExpressionHandler rightLinkHandler = null)
        {
            // Both handlers, including a null right handler, are passed through unchanged.
            return _method.Invoke(leftHandler, rightLinkHandler);
        }
    }
}
