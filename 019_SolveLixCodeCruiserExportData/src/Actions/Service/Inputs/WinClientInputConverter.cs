/*
 * Turns input links into C# expression text for WinClient generated code. Each result is a value
 * expression plus a guard condition to test before the value is used. Region links read either the
 * active item or all selected items of a data block, and global context links read a context
 * property. When null checking is requested, .Value and .HasValue are added.
 */
using System;
using System.Linq;

using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Screens.ViewModels;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs
{
	public sealed class WinClientInputConverter : InputConverter
	{
		public WinClientInputConverter(IDataTypeManager typeManager)
			: base(WinClientNameHandler.Instance, typeManager)
		{
		}
		protected override string GetDefaultValue(DataTypeDescriptor type)
		{
			// Inputs without a value default to default(T) over the type's code name.
			return "default(" + type.GetCodeName() + ")";
		}
		public override Func<ICommonUsings, string> ResolveGlobalContextNamespace(IGlobalContext context)
		{
			// Server global contexts resolve through the server context interfaces namespace, and
			// all others through the client one.
			if (context is IServerGlobalContext)
				return (usings) => usings.ServerGlobalContextInterfaces;
			else
				return (usings) => usings.ClientGlobalContextInterfaces;
		}
		protected override InputDeclarationValue ResolveLink(RegionLinkInputValue link, Boolean useSelectedItems, Boolean checkForNull)
		{
			// With region property Orders and field Id, the single-item forms are
			// Orders.ActiveItem.Id.Value or Orders.ActiveItem.Id. The selected-items forms project
			// Id into an array, skipping items without a value when null checking.
			var v = String.Format(
				useSelectedItems ?
					checkForNull ?
						"{0}.SelectedItems.Where(item => item.{1}.HasValue).Select(item => item.{1}.Value).ToArray()"
						:
						"{0}.SelectedItems.Select(item => item.{1}).ToArray()"
					:
					checkForNull ?
						"{0}.ActiveItem.{1}.Value"
						:
						"{0}.ActiveItem.{1}",
				link.Region.GetDataBlockPropertyName(),
				link.Field.CodeName
			);
			// c stays a format template with both placeholders until it is formatted below,
			// because the guard for the data source is wrapped around it first.
			var c = checkForNull ?
					useSelectedItems ?
						"{0}.SelectedItems.Any(item => item.{1}.HasValue)"
						:
						"{0}.ActiveItem.{1}.HasValue"
					:
					String.Empty;
			// Every region condition guards that the data source exists. With null checking on the
			// active item it becomes (Orders.ActiveItem != null && Orders.ActiveItem.Id.HasValue).
			// Without null checking it is just Orders.ActiveItem != null, or SelectedItems.Any()
			// for selected items.
			if (useSelectedItems)
				c = String.IsNullOrEmpty(c)
					? "{0}.SelectedItems.Any()"
					: c;
			else
				c = String.IsNullOrEmpty(c)
					? "{0}.ActiveItem != null"
					: "({0}.ActiveItem != null && " + c + ")";

			var condition = String.Format(c, link.Region.GetDataBlockPropertyName(), link.Field.CodeName);

			return new InputDeclarationValue(v, link.Field.CodeName, condition);
		}

		protected override InputDeclarationValue ResolveLink(GlobalContextLinkInputValue link, Boolean checkForNull)
		{
			var v = String.Format(
				checkForNull ?
					"{0}.{1}.Value"
					:
					"{0}.{1}",
				link.Context.CodeName, link.Property.CodeName);

			// Without null checking the format string is empty, so the condition is empty and
			// nothing guards the value.
			var cnd = String.Format(
				checkForNull ?
					"{0}.{1}.HasValue"
					:
					String.Empty,
				link.Context.CodeName,
				link.Property.CodeName);

			return new InputDeclarationValue(v, null, cnd);
		}
	}
}
