/*
 * Holds a fixed input value with its data type, filters values by kind, and turns a raw JSON
 * placeholder into a typed constant once the data type is known. HandleJson takes a Json wrapper,
 * converts its JsonElement through ConvertJsonDeserializedValue, and draws the type manager and
 * enum resolver from the context only when it is an IConstantInputJsonSerializationContext.
 * Equality and hashing consider the stored value alone.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using JetBrains.Annotations;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.Data.Contracts.Serialization;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.Common.Collections;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs
{
    [Serializable]
    public sealed class ConstantInputValue : IInputValue, IEquatable<IInputValue>, IEquatable<ConstantInputValue>
    {
        /// <summary>
        /// Null-propagating filter: returns the argument only when its Type is Constant, otherwise
        /// null, including for a null argument.
        /// </summary>
        public static IInputValue? IsConstant(IInputValue value)
        {
            return value?.Type == InputValueType.Constant ? value : null;
        }

        /// <summary>
        /// Keeps only values that are neither Constant nor DefaultValue; a null argument comes back
        /// as null.
        /// </summary>
        public static IInputValue? IsNotConstant(IInputValue value)
        {
            return value?.Type == InputValueType.Constant || value?.Type == InputValueType.DefaultValue ? null : value;
        }

        readonly DataTypeHandle _dataType;

        readonly object? _value;

        [JsonConstructor]
        public ConstantInputValue(DataTypeHandle dataType, object value)
        {
            _dataType = dataType;
            _value = value;
        }

        /// <summary>
        /// Used by Clone; the stored object reference is reused, not deep-copied.
        /// </summary>
        ConstantInputValue(ConstantInputValue origin)
        {
            _dataType = origin.DataType;
            _value = origin.Value;
        }

        #region IInputValue Implementation

        public InputValueType Type => InputValueType.Constant;

        [JsonPropertyName("typeKey")]
        public DataTypeHandle DataType => _dataType;

        [JsonPropertyName("value")]
        public object? Value => _value;


        #endregion

        #region IContextCloneable<IInputValue> Implementation

        public IInputValue Clone(ICloneContext context)
        {
            return new ConstantInputValue(this);
        }

        #endregion

        #region IEquatable<IInputValue> Implementation

        /// <summary>
        /// Ignores the data type: two constants holding 5 under different handles compare equal
        /// through object.Equals.
        /// </summary>
        public bool Equals(ConstantInputValue? other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            if (!Equals(Value, other.Value))
                return false;
            return true;
        }

        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj is ConstantInputValue other && Equals(other);
        }

        /// <summary>
        /// Matches Equals by hashing the value alone, with 0 for null.
        /// </summary>
        public override int GetHashCode()
        {
            if (Value is null)
                return 0;

            return Value.GetHashCode();
        }

        /// <summary>
        /// Anything that is not a ConstantInputValue, a Json placeholder included, is unequal
        /// because the cast gives null.
        /// </summary>
        public bool Equals(IInputValue? other)
        {
            return Equals(other as ConstantInputValue);
        }

        #endregion

        public override string ToString()
        {
            return $"Constant: {Value}";
        }

        /// <summary>
        /// Non-Json values return unchanged; with no or an empty data type, cleanConstant chooses
        /// between null and the untouched placeholder.
        /// </summary>
        public static IInputValue HandleJson(DataTypeHandle? dataType, IInputValue value, bool cleanConstant,
            IInputValueJsonSerializationContext context)
        {
            if (value is not Json json) return value;
            if (!dataType.HasValue || dataType.Value == DataTypeHandle.Empty)
                return cleanConstant ? null : value;

            IDataTypeManager? manager = null;
            Func<string, object?>? resolveEnum = null;
            if (context is IConstantInputJsonSerializationContext ctx)
            {
                manager = ctx.TypeManager;
                resolveEnum = ctx.TryResolveEnumMemberConstantByGuid;
            }

            // Without a type-aware context, manager and resolveEnum are passed as null.
            var val = dataType.Value.ConvertJsonDeserializedValue(json.JsonValue, manager, resolveEnum);
            return new ConstantInputValue(dataType.Value, val);
        }

        /// <summary>
        /// Holds a raw JsonElement until HandleJson converts it; Clone and Equals throw
        /// NotSupportedException, so it is not usable as a real value.
        /// </summary>
        public sealed class Json : IInputValueJson
        {
            public Json(JsonElement json)
            {
                JsonValue = json;
            }

            public InputValueType Type => InputValueType.Constant;

            public JsonElement JsonValue { get; }

            public IInputValue Clone(ICloneContext context)
            {
                throw new NotSupportedException();
            }

            public bool Equals(IInputValue? other)
            {
                throw new NotSupportedException();
            }

            public override string ToString()
            {
                return JsonValue.ToString();
            }
        }
    }
}
