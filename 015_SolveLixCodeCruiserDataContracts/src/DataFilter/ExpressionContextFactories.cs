/*
 * Exposes one shared factory per target language. Each wraps a lambda that passes the left and
 * right handlers straight into the matching ExpressionContext subclass. Every Create call returns
 * a new context, so the used-member and used-link lists are never shared between callers.
 */
using System;
using ExpressionHandler = System.Func<string, SolveLix.CodeCruiser.Data.Contracts.Expressions.ExpressionLink>;

namespace SolveLix.CodeCruiser.Data.Contracts.DataFilter
{
    public abstract class ExpressionContextFactories
    {
        /// <summary>
        /// Only subclasses can call this; the class itself is abstract and is used through its
        /// static fields.
        /// </summary>
        protected ExpressionContextFactories() // just static
        { }

        /// <summary>
        /// A null right handler passed through here makes the context fall back to Links.Default.
        /// </summary>
        public static readonly IExpressionContextFactory Human
            = new ExpressionContextFactory((leftHandler,rightLinkHandler) => new HumanLanguageExpressionContext(leftHandler,rightLinkHandler));

        public static readonly IExpressionContextFactory CSharp
            = new ExpressionContextFactory((leftHandler, rightLinkHandler) => new SolveLix.CodeCruiser.Data.Contracts.DataFilter.CSharp.CSharpExpressionContext(leftHandler, rightLinkHandler));

        public static readonly IExpressionContextFactory CSharpDynamicLinq
            = new ExpressionContextFactory((leftHandler, rightLinkHandler) => new SolveLix.CodeCruiser.Data.Contracts.DataFilter.CSharp.CSharpDynamicLinqExpressionContext(leftHandler, rightLinkHandler));
        public static readonly IExpressionContextFactory JavaScript
            = new ExpressionContextFactory((leftHandler, rightLinkHandler) => new SolveLix.CodeCruiser.Data.Contracts.DataFilter.JavaScript.JavaScriptExpressionContext(leftHandler, rightLinkHandler));
        public static readonly IExpressionContextFactory JavaScriptOData
            = new ExpressionContextFactory((leftHandler, rightLinkHandler) => new SolveLix.CodeCruiser.Data.Contracts.DataFilter.JavaScript.JavaScriptODataExpressionContext(leftHandler, rightLinkHandler));
        public static readonly IExpressionContextFactory JavaScriptODataStructure
            = new ExpressionContextFactory((leftHandler, rightLinkHandler) => new SolveLix.CodeCruiser.Data.Contracts.DataFilter.JavaScript.JavaScriptODataStructureExpressionContext(leftHandler, rightLinkHandler));

    }
}
