/*
 * Builds name/value pairs for combo boxes from enumerations. The generic helper turns every value
 * of an enum into a tuple of its name and value, sorted by name. Static fields hold these lists
 * for two enums and a hand-written list for expression types.
 */
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties
{
	/// <summary>
	/// Defines extensions to provide enumeration values as combo box lists.
	/// </summary>
	public static class EnumComboBoxHelper
	{
		private static List<Tuple<string, T>> GetList<T>()
		{
			// Sorted by the name string, not the numeric value, so declaration order is lost.
			return Enum.GetValues(typeof(T)).Cast<T>().Select(v => new Tuple<string, T>(v.ToString(), v)).OrderBy(v => v.Item1).ToList();
		}

		public static readonly List<Tuple<string, DomainFieldType>> DomainFieldTypes = GetList<DomainFieldType>();

		public static readonly List<Tuple<string, DomainEntityType>> DomainEntityTypes = GetList<DomainEntityType>();

		/// <summary>
		/// Written by hand, so only these two values appear, in this order, unsorted.
		/// </summary>
		public static readonly List<Tuple<string, ExpressionType>> ExpressionTypes = new List<Tuple<string, ExpressionType>>
		{
			new Tuple<string,ExpressionType>(nameof(ExpressionType.StringConcatenation), ExpressionType.StringConcatenation),
			new Tuple<string,ExpressionType>(nameof(ExpressionType.Plain), ExpressionType.Plain)
		};
	}
}
