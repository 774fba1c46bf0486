/*
 * Holds one action input: the member it targets, an optional value, and flags that record whether
 * the value was set explicitly or by the system. A missing value reads as the shared default value
 * instance, so Value itself never returns null. For JSON, BeforeJsonSerialization turns the member
 * into a link string and the value into a serializable form, both kept in temporary properties.
 * AfterJsonDeserialization resolves them back through the context, and CleanUp clears them
 * afterwards. The member link also serves as the list item key when inputs are written as an
 * object keyed by member.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Actions.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using static SolveLix.CodeCruiser.Data.Contracts.Expressions.Links;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.Data.Contracts.Serialization;

#nullable enable

namespace SolveLix.CodeCruiser.Data.Actions.Inputs
{
    [Serializable]
    public sealed class Input : IInput,
                                IContextCloneable<IInput>,
                                ICustomJsonSerializable<IInputJsonSerializationContext>,
                                IListAsObjectItem
    {
        /// <summary>
        /// Used by the JSON deserializer; the member and value are filled in later by
        /// AfterJsonDeserialization.
        /// </summary>
        [JsonConstructor]
        internal Input()
        {
        }

        public Input(IInputMember member, IInputValue? value = null, bool isSystemDefined = false)
        {
            Member = member;
            // A null or default-typed value is not stored, so Value falls back to the default
            // instance and isSystemDefined is ignored; for example, new Input(m, null, true)
            // yields IsSystemDefined false.
            if (value == null || value.Type == InputValueType.DefaultValue)
            {
                return;
            }

            _value = value;
            IsSystemDefined = isSystemDefined;
        }

        /// <summary>
        /// Copy constructor behind Clone: the member reference is shared, while the value is cloned
        /// with the same context.
        /// </summary>
        private Input(Input origin, ICloneContext context)
        {
            _member = origin._member;
            if (origin._value != null)
            {
                _value = origin._value.Clone(context);
            }
            _isSystemDefined = origin._isSystemDefined;
            _initializedValue = origin._initializedValue;
        }

        private IInputMember? _member;

        private IInputValue? _value;

        private bool _isSystemDefined;

        private bool _initializedValue;

        /// <summary>
        /// Throws InvalidCastException when the input is some other IInput implementation.
        /// </summary>
        internal static void SetInitializedValue(IInput input) => ((Input)input)._initializedValue = true;

        /// <summary>
        /// Temporary slot that is filled only around JSON serialization; NonSerialized keeps it out
        /// of binary serialization.
        /// </summary>
        [JsonPropertyName("value")]
        [JsonInclude]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [field: NonSerialized]
        internal IInputValue? ValueForSerialization { get; set; }

        [JsonPropertyName("systemDefined")]
        [JsonInclude]
        public bool IsSystemDefined
        {
            get => _isSystemDefined;
            private set => _isSystemDefined = value;
        }

        /// <summary>
        /// Not written as a JSON property: the link travels as the list item key through GetItemKey
        /// and SetItemKey.
        /// </summary>
        [JsonIgnore]
        [field: NonSerialized]
        internal string? MemberForSerialization { get; set; }

        [JsonIgnore]
        public bool InitializedValue => _initializedValue;

        [JsonIgnore]
        public IInputMember? Member
        {
            get => _member;
            private set => _member = value;
        }

        [JsonIgnore]
        public IInputValue Value
        {
            get => _value ?? DefaultInputValue.Instance;
            set
            {
                // Reassigning the same instance does nothing and keeps the flags; any other
                // assignment, null included, marks the value initialized and no longer system
                // defined.
                if (value != null && _value == value)
                {
                    return;
                }

                _value = value;
                _initializedValue = true;
                IsSystemDefined = false;
            }
        }

        public override string ToString() => $"{Member} = {Value}";

        /// <summary>
        /// Inputs of other IInput types are left unchanged, without an error.
        /// </summary>
        internal static void ReplaceMember(IInput input, IInputMember member)
        {
            if (input is Input inputImplementation)
            {
                inputImplementation.Member = member;
            }
        }

        #region IContextCloneable<IInput> members

        IInput IContextCloneable<IInput>.Clone(ICloneContext context) => Clone(context);

        public Input Clone(ICloneContext context) => new Input(this, context);

        #endregion IContextCloneable<IInput> members

        #region ICustomJsonSerializable<IInputJsonSerializationContext> members

        void ICustomJsonSerializable<IInputJsonSerializationContext>.BeforeJsonSerialization(IInputJsonSerializationContext context)
        {
            if (Member != null)
            {
                var memberName = context.GetInputMemberSerializationName(Member)!;
                MemberForSerialization = Json.ToLink(Member.Type, memberName);
            }

            ValueForSerialization = _value.ForSerialization();
        }

        void ICustomJsonSerializable<IInputJsonSerializationContext>.AfterJsonDeserialization(IInputJsonSerializationContext context, System.Text.Json.JsonSerializerOptions options)
        {
            (string? name, var type) = Json.ResolveLink(MemberForSerialization);
            // A link with no name yields no member, and the value is then converted without a data
            // type.
            Member = name == null ? null : context.GetInputMember(type, name);
            _value = ValueForSerialization.HandleAfterSerialization(Member?.GetDataType(context.TypesManager), context, true);
            // The input counts as initialized only when a value was restored from the stored data.
            _initializedValue = !(_value is null);
        }

        void ICustomJsonSerializable<IInputJsonSerializationContext>.CleanUp()
        {
            MemberForSerialization = null;
            ValueForSerialization = null;
        }

        #endregion ICustomJsonSerializable<IInputJsonSerializationContext> members

        #region IListAsObjectItem members

        /// <summary>
        /// Valid only while MemberForSerialization is set, that is after BeforeJsonSerialization or
        /// SetItemKey and before CleanUp.
        /// </summary>
        public string GetItemKey() => MemberForSerialization!;

        /// <summary>
        /// Returns false for system-defined inputs, so only explicitly set inputs report that they
        /// can be serialized as a value.
        /// </summary>
        public bool GetCanSerializeAsValue() => !IsSystemDefined;

        public void SetItemKey(string key)
        {
            MemberForSerialization = key;
        }

        #endregion IListAsObjectItem members
    }
}
