/*
 * Gets the member or method name out of a lambda: for example, () => customer.Name gives "Name"
 * and () => Save() gives "Save". Null or empty input throws a plain Exception.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace BusinessFramework.Client.Common.Utils
{
	public static class ExpressionHelper
	{
		public static string ExtractName<T>(this Expression<Func<T>> expression)
		{
			return ExpressionToString(expression);
		}

		public static string ExtractName(this Expression<Action> expression)
		{
			return ExpressionToString(expression);
		}

		public static string[] ExpressionToString<T>(params Expression<Func<T>>[] expressions)
		{
			if (expressions == null || expressions.Length == 0)
			{
				throw new Exception();
			}

			return expressions.Select(ExpressionToString).ToArray();
		}

		public static string ExpressionToString<T>(Expression<Func<T>> expression)
		{
			if (expression == null)
			{
				throw new Exception();
			}

			// A value-type member read through Func<object>, such as () => order.Count, is wrapped
			// in a Convert node, so the name is taken from that node's operand.
			if (expression.Body is UnaryExpression _unary)
			{
				return ((MemberExpression)_unary.Operand).Member.Name;
			}

			return ((MemberExpression)expression.Body).Member.Name;
		}

		public static string ExpressionToString(Expression<Action> expression)
		{
			if (expression == null)
			{
				throw new Exception();
			}

			return ((MethodCallExpression)expression.Body).Method.Name;
		}
	}
}
