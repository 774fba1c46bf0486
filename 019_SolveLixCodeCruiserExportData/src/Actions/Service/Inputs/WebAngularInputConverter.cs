/*
 * Writes input values as TypeScript expressions for the Angular web client. Region links read from
 * contextState, and context links read from a member on this. Defaults become undefined, enum
 * constants go through an enums service, and strings, characters, dates and decimals are formatted
 * for TypeScript before any other type falls back to the C# formatter. No namespace is needed for
 * context services.
 */
using System;
using System.Globalization;
using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs
{
    public sealed class WebAngularInputConverter : InputConverter
    {
        public WebAngularInputConverter(IDataTypeManager typeManager)
            : base(WebClientNameHandler.Instance, typeManager)
        {
        }

        public override Func<ICommonUsings, string> ResolveGlobalContextNamespace(IGlobalContext context)
        {
            return _ => null;
        }

        protected override InputDeclarationValue ResolveLink(RegionLinkInputValue link, bool useSelectedItems, bool checkForNull)
        {
            // Region "Orders" with field "total" gives "contextState.{handled
            // name}.activeItem.total"; selectedItems is used instead when a collection member
            // takes a single-item field. The null check flag is not used here.
            var template = useSelectedItems ? "contextState.{0}.selectedItems.{1}" : "contextState.{0}.activeItem.{1}";
            var value = string.Format(template, WebClientNameHandler.Instance.HandleName(link.Region.CodeName), link.Field.CodeName);
            // The bare field code name is the prefix form, so GetValue("row.") gives "row.total".
            return new InputDeclarationValue(value, link.Field.CodeName, null);
        }

        protected override InputDeclarationValue ResolveLink(GlobalContextLinkInputValue link, bool isNullable)
        {
            var template = "this.{0}.{1}";
            var value = string.Format(template, WebClientNameHandler.Instance.HandleName(link.Context.CodeName), link.Property.CodeName);
            return new InputDeclarationValue(value, null, null);
        }

        protected override string GetEnumConstant(EnumDataType type, SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs.ConstantInputValue value)
        {
            var result = base.GetEnumConstant(type, value);
            // Takes the full "Enum.Value" text from the base class and camel-cases it behind the
            // enums service accessor.
            return string.Format("this.enumsService.{0}", NameNormalization.ToCamelCase(result));
        }

        protected override string GetDefaultValue(DataTypeDescriptor type)
        {
            // Every type gets undefined as its default, whatever its descriptor.
            return "undefined";
        }

        public override string GetClrConstant(Type type, object value)
        {
            if (value == null) return "null";

            if (type == typeof(char))
            {
                var valueOfChar = (char)value;
                return string.Format("'{0}'", valueOfChar.ToString(CultureInfo.InvariantCulture));
            }

            if (type == typeof(string))
            {
                // O'Brien becomes 'O\'Brien'. Backslashes are doubled first, so the backslashes
                // added for quotes are not doubled again.
                var valueOfString = ((string)value).Replace("\\", "\\\\").Replace("'", "\\'");
                // Single-quoted, with backslashes and single quotes inside the value escaped.
                return string.Format("'{0}'", valueOfString);
            }

            if (type == typeof(DateTime))
            {
                var valueOfDateTime = (DateTime)value;
                // The round-trip "O" format writes an ISO 8601 string that keeps fractional
                // seconds and offset information.
                return string.Format("'{0}'", valueOfDateTime.ToString("O"));
            }

            // TypeScript numbers take no decimal suffix.
            if (type == typeof(decimal) || type == typeof(decimal?))
                return ((decimal)value).ToString(CultureInfo.InvariantCulture);

            // Other types reach the C# formatter, which unwraps nullable types and handles bool
            // and the integer and floating types the same way.
            return base.GetClrConstant(type, value);
        }
    }
}
