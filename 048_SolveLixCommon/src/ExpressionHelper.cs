using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace SolveLix.Common
{
    public static class ExpressionHelper
    {
        /// <summary>
        /// The member names of property lambdas, in order: () =&gt; x.Name gives "Name". A value-type
        /// member arrives boxed in a conversion, whose operand is taken.
        /// </summary>
        public static IEnumerable<string> ExpressionToString(params Expression<Func<object>>[] expressions)
        {
            return expressions.Select(e => ((MemberExpression)(e.Body is UnaryExpression unary ? unary.Operand : e.Body)).Member.Name);
        }
    }
}
