/*
 * Compiles string predicates such as "Amount > 100" into delegates over the target's runtime type
 * and evaluates them, caching each compiled delegate by type name and expression text.
 * CheckCondition gets the delegate through GetPredicate and invokes it; both methods log failures
 * through GlobalServices.Logger and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using System.Threading;
using Microsoft.Extensions.Logging;

namespace BusinessFramework.Client.Contracts.Utils
{
	public static class ExpressionParser
	{
		/// <summary>
		/// Plain Dictionary; every access locks on the dictionary itself.
		/// </summary>
		private static readonly Dictionary<string, Delegate> CompiledPredicates = new Dictionary<string, Delegate>();

		public static bool CheckCondition(string predicateExpression, object currentTarget)
		{
			if (predicateExpression == null) throw new ArgumentNullException("predicateExpression");
			if (currentTarget == null) throw new ArgumentNullException("currentTarget");
			var del = GetPredicate(currentTarget, predicateExpression);
			try
			{
				return (bool) del.DynamicInvoke(currentTarget);
			}
			catch (Exception ex)
			{
				GlobalServices.Logger.LogError(ex, "Error executing lambda expression: {Expression} for object {Target}", predicateExpression, currentTarget);
				throw;
			}
		}

		private static Delegate GetPredicate(object parameter, string expression)
		{
			var prevCulture = Thread.CurrentThread.CurrentCulture;
			try
			{
				// The key includes the runtime type's full name, so the same text used on two
				// types is compiled twice, for example under the key "Shop.Order: o => Amount >
				// 100".
				var unique = parameter.GetType().FullName + ": o => " + expression;
				Delegate res;
				lock (CompiledPredicates)
				{
					if (CompiledPredicates.TryGetValue(unique, out res))
						return res;
				}
				// Parsing runs under the invariant culture so that literals such as 1.5 parse the
				// same on every thread; the finally block restores the caller's culture, also on
				// cache hits and on errors.
				Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
				var paramExp = Expression.Parameter(parameter.GetType(), "o");
				var lambda = DynamicExpressionParser.ParseLambda(new[] {paramExp}, typeof (bool), expression).Compile();
				lock (CompiledPredicates)
				{
					CompiledPredicates[unique] = lambda;
				}
				return lambda;
			}
			catch (Exception ex)
			{
				GlobalServices.Logger.LogError(ex, "Error parsing lambda expression: {Expression} for object {Parameter}", expression,
					parameter);
				throw;
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = prevCulture;
			}
		}
	}
}
