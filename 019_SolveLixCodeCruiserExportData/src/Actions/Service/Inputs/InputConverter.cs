/*
 * Turns each action input into an InputDeclaration that carries a name, a data type, an order, the
 * code text for its value and the link details. GetInputExports walks the inputs in order and asks
 * GetInputValue for each value. GetInputValue picks a path by value type: default values and
 * constants are formatted here, through GetConstant and then GetClrConstant or GetEnumConstant,
 * while region and context links go to the abstract ResolveLink hooks. A subclass supplies the
 * target-language text for defaults, links and context namespaces, and can override how constants
 * are written. The NameHandler and TypeManager given to the constructor are used throughout.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs
{
    /// <summary>
    /// Abstract base for the per-target converters: the four abstract members are the only places
    /// that must produce target-specific text, and the virtual GetInputValue, GetEnumConstant and
    /// GetClrConstant may be overridden as well.
    /// </summary>
    public abstract class InputConverter : IInputConverter
    {
        protected abstract string GetDefaultValue(DataTypeDescriptor type);
        public abstract Func<ICommonUsings, string> ResolveGlobalContextNamespace(IGlobalContext context);
        protected abstract InputDeclarationValue ResolveLink(RegionLinkInputValue link, bool useSelectedItems, bool checkForNull);
        protected abstract InputDeclarationValue ResolveLink(GlobalContextLinkInputValue value, bool checkForNull);

        protected InputConverter(INameHandler nameHandler, IDataTypeManager typeManager)
        {
            NameHandler = nameHandler;
            TypeManager = typeManager;
        }

        protected INameHandler NameHandler { get; }
        protected IDataTypeManager TypeManager { get; set; }

        /// <summary>
        /// Adds one declaration per input in the order the inputs are enumerated, so an empty
        /// sequence gives an empty InputDeclarations.
        /// </summary>
        public InputDeclarations GetInputExports(IParametersHolder parametersHolder, IEnumerable<IInput> inputs)
        {
            var declarations = new InputDeclarations();
            foreach (var input in inputs)
            {
                // Only action parameter inputs go through the name handler; other
                // member types keep their code name unchanged.
                var name = input.Member.Type == LinkType.ActionParameter ? NameHandler.HandleName(input.Member.CodeName) : input.Member.CodeName;

                // Action and wizard parameters take their position from the parameters holder, for
                // example index 2 for the third parameter; every other member type gets
                // int.MaxValue, the highest order possible.
                var order = input.Member.Type switch
                {
                    LinkType.ActionParameter or LinkType.WizardParameter
                        => parametersHolder.GetParameterIndex(input.Member),
                    _ => int.MaxValue
                };

                // A null input value is recorded as InputValueType.DefaultValue, while GetInputValue
                // still emits the error directive for it.
                var declaration = new InputDeclaration(name, input.Member.GetDataType(TypeManager), order, GetInputValue(input, TypeManager), input.Member.Type, input.Value?.Type ?? InputValueType.DefaultValue)
                {
                    LinkedRegion = GetLinkedBlockRegion(input),
                    LinkedGlobalContext = GetLinkedGlobalContext(input),
                    Usage = GetUsage(input),
                    UsedService = GetUsedService(input)
                };
                declarations.Add(declaration);
            }

            return declarations;
        }

        /// <summary>
        /// Only a context link yields a service, built from the linked context's interface and
        /// variable names and from the namespace resolver the subclass returns; every other value
        /// type, and a null value, gives null.
        /// </summary>
        private UsedService GetUsedService(IInput input)
        {
            if (input.Value?.Type == InputValueType.ContextLink)
            {
                var glv = (GlobalContextLinkInputValue)input.Value;
                return new UsedService(ResolveGlobalContextNamespace(glv.Context), glv.Context.InterfaceCodeName, glv.Context.VariableCodeName, false);
            }

            return null;
        }

        private static ActionParameterUsingType GetUsage(IInput input)
        {
            // Members that are not action parameter inputs get the default usage value of the
            // enum.
            return input.Member is ActionParameterInputMember member ? member.Value.Usage : default;
        }

        /// <summary>
        /// Gives the region only when the value is a region link, so DependOnContext on the
        /// declaration is true just for region links.
        /// </summary>
        private static SolveLix.CodeCruiser.Data.Screens.BlockRegion GetLinkedBlockRegion(IInput input)
        {
            return input.Value?.Type == InputValueType.RegionLink ? ((RegionLinkInputValue)input.Value).Region : null;
        }

        private static IGlobalContext GetLinkedGlobalContext(IInput input)
        {
            return input.Value?.Type == InputValueType.ContextLink ? ((GlobalContextLinkInputValue)input.Value).Context : null;
        }

        /// <summary>
        /// Reports whether a linked source may be null where the target may not: a nullable int
        /// field linked to a non-nullable int member gives true, while nullable into nullable gives
        /// false. Defaults and constants never need the check. The caller has to ensure input.Value
        /// is not null, because the switch reads its Type first.
        /// </summary>
        private static bool CheckValueForNull(IInput input, IDataTypeManager manager)
        {
            switch (input.Value.Type)
            {
                case InputValueType.DefaultValue:
                case InputValueType.Constant:
                    return false;
                case InputValueType.RegionLink:
                {
                    var link = (RegionLinkInputValue)input.Value;
                    var linkMemberIsNullable = link.Field.GetDataType(manager).IsNullable;
                    var linkedMemberIsNullable = input.Member.GetDataType(manager).IsNullable;
                    return linkMemberIsNullable && !linkedMemberIsNullable;
                }
                case InputValueType.ContextLink:
                {
                    var link = (GlobalContextLinkInputValue)input.Value;
                    var linkMemberIsNullable = link.Property.GetDataType(manager).IsNullable;
                    var linkedMemberIsNullable = input.Member.GetDataType(manager).IsNullable;
                    return linkMemberIsNullable && !linkedMemberIsNullable;
                }
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// A null value produces the error directive text as the value and no condition; all other
        /// values are dispatched on their type tag, and an unknown tag throws.
        /// </summary>
        public virtual InputDeclarationValue GetInputValue(IInput input, IDataTypeManager manager)
        {
            if (input.Value == null)
            {
                return new InputDeclarationValue("\r\n#error Missed wizard input", null, null);
            }

            switch (input.Value.Type)
            {
                case InputValueType.DefaultValue:
                    return new InputDeclarationValue(GetDefaultValue(input, manager), null, null);

                case InputValueType.Constant:
                    return new InputDeclarationValue(GetConstant(input, manager), null, null);

                case InputValueType.RegionLink:
                    var link = (RegionLinkInputValue)input.Value;
                    // Selected items are used when the member is a collection but the linked field
                    // holds a single item; for example, a list member linked to a scalar field
                    // gives true.
                    var useSelectedItems = input.Member.GetDataType(manager).IsCollection && !link.Field.GetDataType(manager).IsCollection;

                    return ResolveLink(link, useSelectedItems, CheckValueForNull(input, TypeManager));
                case InputValueType.ContextLink:
                    return ResolveLink((GlobalContextLinkInputValue)input.Value, CheckValueForNull(input, TypeManager));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Looks up the member's type descriptor and lets the subclass write that type's default
        /// literal.
        /// </summary>
        protected string GetDefaultValue(IInput input, IDataTypeManager manager)
        {
            var descriptor = manager.GetDataTypeDescriptor(input.Member.GetDataType(manager));
            return GetDefaultValue(descriptor);
        }

        protected string GetConstant(IInput input, IDataTypeManager manager)
        {
            var constant = (ConstantInputValue)input.Value;
            // A null constant becomes the literal "null" without any type lookup, so it never
            // reaches the type-specific formatters.
            if (constant.Value == null)
            {
                return "null";
            }

            var type = manager.GetDataTypeDescriptor(input.Member.GetDataType(manager));
            // Any formatting failure is rethrown with the member's code name, display name, type
            // and raw value attached, so the failing input can be found.
            try
            {
                return GetConstant(type, constant);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException($"Cannot convert constant input member '{input?.Member?.CodeName}' (display '{input?.Member?.Name}', type '{type?.DisplayName}', value '{constant.Value}')", ex);
            }
        }

        private string GetConstant(DataTypeDescriptor type, ConstantInputValue value)
        {
            // CLR types are tried before enums; a descriptor that is neither throws, and
            // GetConstant above wraps that exception.
            if (type.Type.IsClrType())
            {
                return GetClrConstant(type.GetClrType(), value.Value);
            }

            if (type.Type.IsEnum())
            {
                return GetEnumConstant((EnumDataType)type.Type, value);
            }

            throw new ArgumentOutOfRangeException(nameof(type), "Unknown constant type " + type.DisplayName);
        }

        /// <summary>
        /// Resolves the stored value to an enum member in this order: blank text gives an error
        /// marker, text that parses as a GUID is matched by Guid, and any other text is matched by
        /// code name or display name, ordinal and case-sensitive, and then by numeric value. For an
        /// enum with code name Color, "Red" gives "Color.Red".
        /// </summary>
        protected virtual string GetEnumConstant(EnumDataType type, ConstantInputValue value)
        {
            var rawValue = value.Value?.ToString();
            if (string.IsNullOrWhiteSpace(rawValue))
            {
                return type.Enum.CodeName + ".#error unknown enum value";
            }

            IEnumTypeValue typeValue = null;
            if (Guid.TryParse(rawValue, out var guidValue))
            {
                typeValue = type.Enum.Values.FirstOrDefault(v => v.Guid == guidValue);
            }
            else
            {
                typeValue = type.Enum.Values.FirstOrDefault(v => string.Equals(v.CodeName, rawValue, StringComparison.Ordinal)
                                                                 || string.Equals(v.Name, rawValue, StringComparison.Ordinal));

                if (typeValue == null && TryParseEnumNumericValue(rawValue, out var numericValue))
                {
                    // The numeric fallback only considers members whose Value is a
                    // ConstantInputValue holding a number. The raw text "2" matches a member whose
                    // constant holds the int 2 or the text "2".
                    typeValue = type.Enum.Values.FirstOrDefault(v => v.Value is ConstantInputValue constant
                                                                     && constant.Value != null
                                                                     && TryConvertToDecimal(constant.Value, out var numericValueTmp)
                                                                     && numericValueTmp == numericValue);
                }
            }

            // When nothing matches, the enum name is still kept as a prefix, for example
            // "Color.#error unknown enum value".
            var codeName = typeValue != null ? typeValue.CodeName : "#error unknown enum value";
            return type.Enum.CodeName + "." + codeName;
        }

        private static bool TryParseEnumNumericValue(string rawValue, out decimal numericValue)
        {
            // NumberStyles.Integer permits surrounding whitespace and a leading sign but no
            // decimal point or thousands separators, so "-3" parses and "2.0" does not.
            return decimal.TryParse(rawValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out numericValue);
        }

        private static bool TryConvertToDecimal(object value, out decimal numericValue)
        {
            switch (value)
            {
                case null:
                    numericValue = 0;
                    return false;
                case decimal decimalValue:
                    numericValue = decimalValue;
                    return true;
                case byte byteValue:
                    numericValue = byteValue;
                    return true;
                case sbyte sbyteValue:
                    numericValue = sbyteValue;
                    return true;
                case short shortValue:
                    numericValue = shortValue;
                    return true;
                case ushort ushortValue:
                    numericValue = ushortValue;
                    return true;
                case int intValue:
                    numericValue = intValue;
                    return true;
                case uint uintValue:
                    numericValue = uintValue;
                    return true;
                case long longValue:
                    numericValue = longValue;
                    return true;
                case ulong ulongValue:
                    numericValue = ulongValue;
                    return true;
                default:
                    // Other types, such as double or string, are formatted with the invariant
                    // culture and then parsed as integers; the double 3.0 gives "3" and matches,
                    // while 3.5 fails.
                    return decimal.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out numericValue);
            }
        }

        /// <summary>
        /// Writes C# literal text for a CLR value. Nullable types are unwrapped first, so an int?
        /// holding 5 gives "5". A type not listed here throws.
        /// </summary>
        public virtual string GetClrConstant(Type type, object value)
        {
            if (value == null) return "null";

            var underlyingType = Nullable.GetUnderlyingType(type);
            if (underlyingType != null)
                type = underlyingType;

            if (type == typeof(bool))
                return (bool)value ? "true" : "false";

            if (type == typeof(byte))
                return ((byte)value).ToString(CultureInfo.InvariantCulture);

            if (type == typeof(char))
            {
                var valueOfChar = (char)value;
                return $"'{valueOfChar.ToString(CultureInfo.InvariantCulture)}'";
            }

            // The m suffix keeps the literal a decimal, for example 1.5 gives "1.5m".
            if (type == typeof(decimal))
                return ((decimal)value).ToString(CultureInfo.InvariantCulture) + "m";

            if (type == typeof(double))
                return ((double)value).ToString(CultureInfo.InvariantCulture);

            if (type == typeof(float))
                return ((float)value).ToString(CultureInfo.InvariantCulture);

            if (type == typeof(int))
                return ((int)value).ToString(CultureInfo.InvariantCulture);

            if (type == typeof(long))
                return ((long)value).ToString(CultureInfo.InvariantCulture);

            if (type == typeof(sbyte))
                return ((sbyte)value).ToString(CultureInfo.InvariantCulture);

            if (type == typeof(short))
                return ((short)value).ToString(CultureInfo.InvariantCulture);

            if (type == typeof(string))
            {
                var valueOfString = (string)value;
                // Written as a verbatim string, so backslashes are literal; embedded double quotes
                // are doubled here.
                return $"@\"{valueOfString.Replace("\"", "\"\"")}\"";
            }

            if (type == typeof(uint))
                return ((uint)value).ToString(CultureInfo.InvariantCulture);

            if (type == typeof(ulong))
                return ((ulong)value).ToString(CultureInfo.InvariantCulture);

            if (type == typeof(ushort))
                return ((ushort)value).ToString(CultureInfo.InvariantCulture);

            if (type == typeof(DateTime))
            {
                var valueOfDateTime = (DateTime)value;
                // The value is written as a constructor call from its tick count, so the date and
                // time are rebuilt exactly and no culture-dependent parsing is needed.
                return $"new DateTime({valueOfDateTime.Ticks})";
            }

            throw new ArgumentOutOfRangeException();
        }
    }
}
