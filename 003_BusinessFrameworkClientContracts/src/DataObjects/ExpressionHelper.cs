/*
 * Turns lambdas into member names so that property notifications can be raised without string
 * literals; for example, () => Name gives "Name" and () => Save() gives "Save".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BusinessFramework.Client.Contracts.DataObjects {
    public static class ExpressionHelper {
        public static string ExtractName<T>(this Expression<Func<T>> expression) {
            return ExpressionToString(expression);
        }

        public static string ExtractName(this Expression<Action> expression) {
            return ExpressionToString(expression);
        }

        public static string[] ExpressionToString<T>(params Expression<Func<T>>[] expressions) {
            // A null or empty array throws NullReferenceException, not an argument exception.
            if (expressions == null || !expressions.Any()) {
                throw new NullReferenceException();
            }

            var result = new List<string>(expressions.Count());
            foreach (var expression in expressions) {
                result.Add(ExpressionToString(expression));
            }

            return result.ToArray();
        }

        public static string ExpressionToString<T>(Expression<Func<T>> expression) {
            if (expression == null) {
                throw new NullReferenceException();
            }
            // A value-type property in a lambda typed as Func<object> is wrapped in a conversion,
            // as in () => (object)Count, so the name comes from its operand. A body that is not a
            // member access fails with InvalidCastException.
            if (expression.Body is UnaryExpression) {
                return ((MemberExpression) ((UnaryExpression) expression.Body).Operand).Member.Name;
            }

            return ((MemberExpression) expression.Body).Member.Name;
        }

        public static string ExpressionToString(Expression<Action> expression) {
            if (expression == null) {
                throw new NullReferenceException();
            }

            return ((MethodCallExpression) expression.Body).Method.Name;
        }
    }
}
