/*
 * Builds an expression context from two callbacks, each mapping a string to an expression link,
 * one for the left side and one for the right.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;

namespace SolveLix.CodeCruiser.Data.Contracts.DataFilter
{
    public interface IExpressionContextFactory
    {
        ExpressionContext Create(Func<string, ExpressionLink> leftHandler, Func<string, ExpressionLink> rightLinkHandler);
    }
}
