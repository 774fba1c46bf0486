/*
 * Holds two link kinds: a raw link that passes its text through unchanged, and a link that takes
 * its data type from a typed member.
 */
using System;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.Links
{
	public sealed class AsIsExpressionLink : ExpressionLink, ISelfExpressionBuilder
	{
		/// <summary>
		/// The filter value also serves as the result, so the text is used exactly as written.
		/// </summary>
		public AsIsExpressionLink(string filterValue)
			: base(filterValue, filterValue)
		{
		}

		public override ExpressionLinkType Type { get { return ExpressionLinkType.AsIs; } }

		/// <summary>
		/// The member argument is ignored. For example, FilterValue "Age" with value 5 gives "#as
		/// is (Age &lt;operator&gt; 5)#", where the operator is written as its string form.
		/// </summary>
		public string BuildExpression(ExpressionLink member, FilterOperator @operator, object value) => $"#as is ({FilterValue} {@operator} {value})#";
	}

	public sealed class FieldExpressionLink : TypedExpressionLink
	{
		public FieldExpressionLink(string filterValue, string result, IUniqueTypedMember field)
			: base(filterValue, result)
		{
			Field = field;
		}

		public IUniqueTypedMember Field { get; private set; }

		public override Guid DataTypeKey
		{
			get
			{
				return Field.DataTypeKey;
			}
		}

		public override DataTypeHandle GetDataType(IDataTypeManager manager)
		{
			return Field.GetDataType(manager);
		}

		public override ExpressionLinkType Type { get { return ExpressionLinkType.Field; } }

		/// <summary>
		/// This can only be set from inside this assembly.
		/// </summary>
		public bool FromOrigin { get; internal set; }

		public override string ToString()
		{
			return $"{FilterValue}, Result:{Result}";
		}		
	}
}
