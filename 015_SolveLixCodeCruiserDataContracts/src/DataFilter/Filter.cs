/*
 * Represents one condition in a filter tree, comparing a member with either a constant or, when
 * the member carries the '@' prefix, a right-hand link named by Value. Rendering, remapping,
 * constant handling and validation treat the two cases differently and always strip the prefix
 * before looking the member up. For JSON, BeforeJsonSerialization resolves the member to its link
 * and fills the serialization-only properties with the link's filter value, an operator name
 * carrying the case flag, and a converted value. AfterJsonDeserialization reverses this through
 * the same context and then simplifies equality tests against null or empty strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.Json;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.DataFilter
{
    /// <summary>
    /// Any part of filter tree
    /// </summary>
    public abstract class FilterComponent : ICustomJsonSerializable<FilterJsonSerializationContext> 
    {
        public abstract String ToExpression(ExpressionContext context, IDataTypeManager typesManager);
        public abstract void RemapLeftOperands(Func<String, String> remap);
        public abstract void RemapRightOperands(Func<String, String> remap);

        public abstract bool ClearMembers(Func<String, bool> clearPredicate, out bool changed);
        public abstract void HandleConstant( Func<String, object,object> handle);
        public abstract bool Validate(Func<String, bool> memberValidPredicate, Func<String, bool> valueValidPredicate, out String[] errors);
        
        protected abstract void     BeforeJsonSerialization(FilterJsonSerializationContext context);
        protected abstract void     AfterJsonDeserialization(FilterJsonSerializationContext context, JsonSerializerOptions options);
        protected abstract void     CleanUp();

        #region JSON Serialization support

        /// <summary>
        /// Explicit implementations forward to the protected hooks, so the serialization callbacks
        /// are reachable only through the interface and not on the public surface of filters.
        /// </summary>
        void  ICustomJsonSerializable<FilterJsonSerializationContext>.BeforeJsonSerialization(FilterJsonSerializationContext context)
        {
            BeforeJsonSerialization(context);
        }

        void ICustomJsonSerializable<FilterJsonSerializationContext>.AfterJsonDeserialization(FilterJsonSerializationContext context, JsonSerializerOptions options)
        {
            AfterJsonDeserialization(context, options);
        }

        void ICustomJsonSerializable<FilterJsonSerializationContext>.CleanUp()
        {
            CleanUp();
        }

        #endregion
    }

    public sealed class Filter: FilterComponent
    {
        /// <summary>
        /// Name table used to turn the operator and case flag into one serialized name and back.
        /// </summary>
        internal static Expressions.OperatorNames.FilterOperatorNames OperatorNames = Expressions.OperatorNames.FilterOperatorNames.Json;

        internal string MemberForSerialization { get; set; }
        internal string OperatorForSerialization
        {
            // The case flag is folded into the operator name, so it travels without a separate
            // property.
            get { return Filter.OperatorNames.GetOpName(this.Operator,this.IsCaseSensitiveForSerialization); }
            set
            {
                // The name is split back into operator (Item1) and case flag (Item2).
                var value1 = Filter.OperatorNames.ResolveOpName(value);
                this.Operator = value1.Item1;
                this.IsCaseSensitiveForSerialization = value1.Item2;
            }
        }


        internal object ValueForSerialization { get; set; }
        private bool? IsCaseSensitiveForSerialization { get; set; }
        
        public String Member { get; set; }
        public FilterOperator Operator { get; set; }
        public Object Value { get; set; }

        [DefaultValue(null)]
        public bool? IsCaseSensitive { get; set; }
                
        public override void RemapLeftOperands(Func<String, String> remap)
        {
            // remap receives Member as stored, including any '@' prefix.
            this.Member = remap(this.Member);
        }
        public override void RemapRightOperands(Func<String, String> remap)
        {
            // Only link filters have a right-hand name to remap; constants are left alone.
            if (!ExpressionContext.IsLink(this.Member))
            {
                return;
            }

            // For link filters Value must be a string, otherwise the cast throws.
            var link = (String) this.Value;
            this.Value = remap(link);

        }

        public override void HandleConstant( Func<string, object, object> handle)
        {
            // Link values are names, not constants, so handle is not called for them.
            if (ExpressionContext.IsLink(this.Member))
            {
                return;
            }
            this.Value = handle(this.Member, this.Value);
        }

        public override bool Validate(Func<string, bool> memberValidPredicate, Func<String, bool> valueValidPredicate, out String[] errors)
        {
            var errorsList = new List<String>();

            var memberName = ExpressionContext.IsLink(this.Member) ?
                ExpressionContext.ResolveLinkMemberName(this.Member) : this.Member;
            
            // The predicate sees the member name without the prefix.
            if (!memberValidPredicate(memberName))
            {
                errorsList.Add("Invalid member");
            }
            
            // Only link values are validated, by their string form; constants are never checked
            // here.
            if (ExpressionContext.IsLink(this.Member) && !valueValidPredicate(this.Value.ToString()))
            {
                errorsList.Add("Invalid value");
            }

            errors = errorsList.ToArray();
            // errors is always a non-null array, and true means it is empty.
            return !(errors.Length > 0);
        }

        public override bool ClearMembers(Func<String, bool> clearPredicate, out bool changed)
        {
            var memberName = ExpressionContext.IsLink(this.Member) ?
                ExpressionContext.ResolveLinkMemberName(this.Member) : this.Member;
            
            // A single filter is either cleared whole or kept, so changed always equals the return
            // value.
            return changed = clearPredicate(memberName);
        }
        
        public override String ToString()
        {
            return String.Format("{0} {1} {2}", this.Member, this.Operator, this.Value);
        }

        public override String ToExpression(ExpressionContext context, IDataTypeManager typesManager)
        {
            // The context can return null (for a member with no link), which the null-conditional
            // Trim passes through.
            return context.ToExpression(this, typesManager)?.Trim();
        }

        #region Json

        protected override void BeforeJsonSerialization(FilterJsonSerializationContext context)
        {
            var isLink = ExpressionContext.IsLink(this.Member);
            var memberName = isLink ? ExpressionContext.ResolveLinkMemberName(this.Member) : this.Member;

            // ResolveLeftOperand maps the bare member name to its link; that link's FilterValue is
            // what gets written as the member.
            var leftOperandLink = context.ResolveLeftOperand(memberName);

            this.MemberForSerialization = leftOperandLink.FilterValue;
            var typedLeftOperand = leftOperandLink as TypedExpressionLink;
            // The case flag is written only when the member is typed and both the operator and the
            // data type care about case; in every other case it becomes null.
            this.IsCaseSensitiveForSerialization = typedLeftOperand != null && this.Operator.IsCaseSensitiveAware() && typedLeftOperand.GetDataType(context.TypeManager).IsCaseSensitiveAware()
                ? this.IsCaseSensitive : default(bool?);

            // Unary operators and null values write no value at all.
            if (this.Operator.IsUnaryOperator() || this.Value == null)
            {
                this.ValueForSerialization = null;
                return;
            }

            // Link filters write the resolved right-hand link; typed members write Value as is;
            // permission members parse Value by unique name and pack it by unique index; as-is
            // members write Value with JsonElements unwrapped; any other link kind throws.
            this.ValueForSerialization =
                isLink
                    ? context.ResolveRightOperandLink((String) this.Value)
                    : leftOperandLink is TypedExpressionLink
                        ? this.Value
                        : leftOperandLink is PermissionsExpressionLink perm
                            ? PermissionsExpressionLink.PackValue(
                                perm.Parse(this.Value, UniqueIndexType.UniqueName), UniqueIndexType.UniqueIndx)
                            : leftOperandLink is AsIsExpressionLink
                                ? NormalizeFilterConstant(this.Value)
                                : throw new NotSupportedException("Unsupported expression type: " +
                                                                  (leftOperandLink?.GetType()
                                                                      .FullName ?? "null") + " (member '" + memberName + "')");
        }

        /// <summary>
        /// System.Text.Json deserializes string constants (from POST body JSON) and nested filter values as <see cref="JsonElement"/>.
        /// PackFilterValue expects .NET primitives; without unwrapping, string data types pass through unquoted (no apóstrofes).
        /// </summary>
        private static object NormalizeFilterConstant(object value)
        {
            // Values that are not JsonElements are already .NET values and pass through unchanged.
            if (!(value is JsonElement el))
            {
                return value;
            }

            switch (el.ValueKind)
            {
                case JsonValueKind.String:
                    return el.GetString();
                case JsonValueKind.Number:
                    // Integral numbers that fit in a long come back as long, e.g. 42 gives 42L;
                    // others such as 2.5 come back as double.
                    if (el.TryGetInt64(out var l))
                    {
                        return l;
                    }

                    if (el.TryGetDouble(out var d))
                    {
                        return d;
                    }

                    break;
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                case JsonValueKind.Null:
                    return null;
            }

            // Objects, arrays, and numbers that neither getter accepts fall back to the element's
            // text.
            return el.ToString();
        }

        protected override void AfterJsonDeserialization(FilterJsonSerializationContext context,
            JsonSerializerOptions options)
        {
            var isLink = false;
            var strValue = String.Empty;
            // A value counts as a link only if it is a JSON string that Links.Json recognises as
            // some link type; every other value is a constant.
            if (this.ValueForSerialization is JsonElement js)
            {
                if (js.ValueKind == JsonValueKind.String)
                {
                    strValue = js.GetString();
                    isLink = Links.Json.ResolveLink(strValue).Item2 != Link.LinkType.None;
                }
            }

            var leftOperandLink = context.ResolveLeftOperand(this.MemberForSerialization);
            // The '@' prefix is restored when the value was recognised as a link, so IsLink and
            // rendering see the same shape as before serialization.
            this.Member = isLink ? ExpressionContext.MakeLink(leftOperandLink.FilterValue) : leftOperandLink.FilterValue;

            // Returning here leaves IsCaseSensitive untouched and skips OptimizeOperator.
            if (this.Operator.IsUnaryOperator() || this.ValueForSerialization == null)
            {
                this.Value = null;
                return;
            }

            if (isLink)
            {
                this.Value = context.ResolveRightOperandLink(strValue);
            }
            else
            {
                var typedLink = (leftOperandLink as TypedExpressionLink);
                if (typedLink != null)
                {
                    // Typed members let their data type convert the raw JSON value, with enum
                    // constants looked up by GUID through the context.
                    this.Value = typedLink.GetDataType(context.TypeManager)
                        .ConvertJsonDeserializedValue(this.ValueForSerialization, context.TypeManager,
                            context.TryResolveEnumMemberConstantByGuid);
                }
                else
                {
                    // Permission values go the opposite way from serialization: parsed by unique
                    // index, then packed back as a string by unique name.
                    this.Value = leftOperandLink is PermissionsExpressionLink perm
                        ? PermissionsExpressionLink.PackValueStr(
                            perm.Parse(this.ValueForSerialization, UniqueIndexType.UniqueIndx), UniqueIndexType.UniqueName)
                        : leftOperandLink is AsIsExpressionLink
                            ? NormalizeFilterConstant(this.ValueForSerialization)
                            : throw new NotSupportedException("Unsupported expression type: " +
                                                              (leftOperandLink?.GetType().FullName ?? "null"));
                }
            }


            var typedLink1 = (leftOperandLink as TypedExpressionLink);
            // Same rule as on serialization: the case flag survives only for a typed member whose
            // operator and data type are both case-aware.
            this.IsCaseSensitive = typedLink1 != null && this.Operator.IsCaseSensitiveAware() && typedLink1.GetDataType(context.TypeManager).IsCaseSensitiveAware()
                ? this.IsCaseSensitiveForSerialization
                : default(bool?);

            OptimizeOperator();
        }

        private void OptimizeOperator()
        {
            switch (Operator)
            {
                case FilterOperator.IsEqualTo:
                    // Equality with null becomes IsNull and with the empty string becomes IsEmpty;
                    // Value keeps its null or empty string.
                    Operator = Value switch { null => FilterOperator.IsNull, "" => FilterOperator.IsEmpty, _ => Operator };
                    break;
                case FilterOperator.IsNotEqualTo:
                {
                    // Inequality with null becomes IsNotNull, and with the empty string IsNotEmpty
                    // with Value cleared; other values keep IsNotEqualTo.
                    switch (Value)
                    {
                        case null:
                            Operator = FilterOperator.IsNotNull;
                            Value = null;
                            return;
                        case "":
                            Operator = FilterOperator.IsNotEmpty;
                            Value = null;
                            break;
                    }

                    break;
                }
            }
        }
        
        protected override void CleanUp()
        {
            // Resets the serialization-only member and case flag.
            this.MemberForSerialization = null;
            this.IsCaseSensitiveForSerialization = default(bool?);
        }

        #endregion

    }
}
