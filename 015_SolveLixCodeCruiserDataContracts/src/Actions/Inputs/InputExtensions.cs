/*
 * Prepares input values for serialization and restores them afterwards. ForSerialization turns a
 * default value into null, and HandleAfterSerialization turns null back into
 * DefaultInputValue.Instance, sends constants to ConstantInputValue.HandleJson and hands other
 * JSON placeholders to the context. The overload without a context takes the ambient value from
 * ConstantInputCoercionAmbient when set, otherwise an empty context that throws on value-link
 * JSON.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using JetBrains.Annotations;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Common.Collections;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Screens;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs
{
    public static class InputExtensions
    {
        /// <summary>
        /// Throws NullReferenceException when input or its Value is null.
        /// </summary>
        public static bool IsDependOnContext(this IInput input)
        {
            return input.Value.Type == InputValueType.RegionLink;
        }

        /// <summary>
        /// Round trip: a default value is written as null and read back as the singleton by
        /// HandleAfterSerialization.
        /// </summary>
        public static IInputValue? ForSerialization(this IInputValue value)
        {
            if (value?.Type == InputValueType.DefaultValue)
                return null;

            return value;
        }

        public static IInputValue HandleAfterSerialization(this IInputValue value, DataTypeHandle? dataType, 
            IInputValueJsonSerializationContext context, bool clearConstant)
        {
            if (value is null)
                return DefaultInputValue.Instance;

            // Constants are converted by data type; non-constant JSON goes to the context, and
            // already built values pass through.
            return value.Type == InputValueType.Constant
                ? ConstantInputValue.HandleJson(dataType, value, clearConstant, context)
                : value is IInputValueJson json ? context.HandleValueLinkJson(json) : value;
        }

        /// <summary>
        /// Matches <see cref="HandleAfterSerialization(IInputValue, DataTypeHandle?, IInputValueJsonSerializationContext, bool)"/>
        /// with an empty value-link context, and uses <see cref="ConstantInputCoercionAmbient"/> when set so enum
        /// constants can resolve via <see cref="IConstantInputJsonSerializationContext"/>.
        /// </summary>
        public static IInputValue HandleAfterSerialization(this IInputValue value, DataTypeHandle dataType)
        {
            var coercion = ConstantInputCoercionAmbient.TryGet();
            IInputValueJsonSerializationContext jsonContext =
                coercion is not null
                    ? new ConstantJsonBridgingSerializationContext(coercion)
                    : EmptyInputValueJsonSerializationContext.Instance;

            // clearConstant is false, so a constant with no data type keeps its Json placeholder
            // instead of becoming null.
            return value.HandleAfterSerialization(dataType, jsonContext, false);
        }

        /// <summary>
        /// Implements both interfaces so HandleJson's type test finds the ambient manager and enum
        /// resolver, while link JSON still throws like the empty context.
        /// </summary>
        sealed class ConstantJsonBridgingSerializationContext : IInputValueJsonSerializationContext, IConstantInputJsonSerializationContext
        {
            readonly IConstantInputJsonSerializationContext _coercion;

            public ConstantJsonBridgingSerializationContext(IConstantInputJsonSerializationContext coercion)
            {
                _coercion = coercion;
            }

            public IInputValue HandleValueLinkJson(IInputValueJson link)
            {
                return EmptyInputValueJsonSerializationContext.Instance.HandleValueLinkJson(link);
            }

            IDataTypeManager IConstantInputJsonSerializationContext.TypeManager => _coercion.TypeManager;

            Func<string, object?>? IConstantInputJsonSerializationContext.TryResolveEnumMemberConstantByGuid =>
                _coercion.TryResolveEnumMemberConstantByGuid;
        }

        sealed class EmptyInputValueJsonSerializationContext : IInputValueJsonSerializationContext
        {
            /// <summary>
            /// Single stateless instance shared by all callers.
            /// </summary>
            public static IInputValueJsonSerializationContext Instance { get; } = new EmptyInputValueJsonSerializationContext();

            public IInputValue HandleValueLinkJson(IInputValueJson link)
            {
                throw new System.Text.Json.JsonException("Default value is IInputValueJson");
            }
        }
    }
}
