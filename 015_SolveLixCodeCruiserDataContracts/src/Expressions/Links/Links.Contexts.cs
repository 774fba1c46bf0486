/*
 * Links an expression to one property of a global context. It takes its data type from that
 * property. It can also build its result text through a callback instead of using the stored
 * value.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.Links
{
	public sealed class GlobalContextPropertyExpressionLink : TypedExpressionLink
	{
		private readonly Func<IGlobalContext, IGlobalContextProperty, string> _getVarFunc;

		/// <summary>
		/// When getVarFunc is null, Result behaves as in the base class.
		/// </summary>
		public GlobalContextPropertyExpressionLink(string filterValue, string result, IGlobalContext context, IGlobalContextProperty property, Func<IGlobalContext, IGlobalContextProperty, string> getVarFunc = null)
			: base(filterValue, result)
		{
			_getVarFunc = getVarFunc;
			Context = context;
			Property = property;
		}

		/// <summary>
		/// When a callback was given and ResultOverridden is false, the text is rebuilt from
		/// Context and Property on every read. An overridden result, or no callback, falls back to
		/// the stored base value.
		/// </summary>
		public override string Result
		{
			get
			{
				if (_getVarFunc != null && !ResultOverridden)
				{
					return _getVarFunc(Context, Property);
				}

				return base.Result;
			}
		}

		public IGlobalContext Context { get; private set; }

		public IGlobalContextProperty Property { get; private set; }

		public override Guid DataTypeKey
		{
			get
			{
				return Property.DataTypeKey;
			}
		}

		public override DataTypeHandle GetDataType(IDataTypeManager manager)
		{
			return Property.GetDataType(manager);
		}

		public override ExpressionLinkType Type { get { return ExpressionLinkType.GlobalContextProperty; } }
	}
}
