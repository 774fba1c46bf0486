/*
 * Pairs a typed member of type T with a LinkType and an optional default value so it can serve as
 * an input member. Name, CodeName, data type key and data type lookup all read through to the
 * wrapped value. Equality and hashing use only the wrapped value and the link type, so the default
 * value never affects either.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Actions.Inputs
{
    [Serializable]
    public abstract class InputMemberBase<T> : IInputMember, IEquatable<InputMemberBase<T>> where T : class, ITypedMember
    {
        private readonly LinkType _type;
        private readonly T _value;
        /// <summary>
        /// The only mutable state; null means no default, which is what HasDefaultValue checks.
        /// </summary>
        private IInputValue _defaultValue;

        protected InputMemberBase(T value, LinkType type)
        {
            _value = value;
            _type = type;
        }

        public T Value
        {
            get { return _value; }
        }

        public LinkType Type
        {
            get { return _type; }
        }

        public bool HasDefaultValue
        {
            get { return _defaultValue != null; }
        }

        public IInputValue DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        #region INamedObject Members

        public string Name
        {
            get { return Value.Name; }
            // Assignments are discarded, so Name always reflects the wrapped value.
            set { }
        }

        /// <summary>
        /// Returns the name unchanged unless a subclass overrides it; the display-name variant
        /// below works the same way.
        /// </summary>
        public virtual string GetNormalizedName(string originalName)
        {
            return originalName;
        }

        public virtual string GetNormalizedDisplayName(string originalDisplayName)
        {
            return originalDisplayName;
        }

        #endregion

        public string CodeName
        {
            get => Value.CodeName;
        }

#region ITyped Members

        public Guid DataTypeKey => Value.DataTypeKey;

        public DataTypeHandle GetDataType(IDataTypeManager manager)
        {
            return Value.GetDataType(manager);
        }

        #endregion

        #region IEquatable

        public bool Equals(InputMemberBase<T> other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // DefaultValue is left out, so two members that differ only in their default compare
            // equal.
            return EqualityComparer<T>.Default.Equals(Value, other.Value) && Type == other.Type;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact runtime type check means a derived instance never equals an instance of
            // another subclass, even when Value and Type match.
            return obj.GetType() == GetType() && Equals((InputMemberBase<T>) obj);
        }

        public override int GetHashCode()
        {
            // Uses the same two fields as Equals, which keeps equal objects' hashes equal; for
            // example, a value hash of 1 and a Type of 2 give 397 ^ 2 = 399.
            return EqualityComparer<T>.Default.GetHashCode(Value) * 397 ^ (int) Type;
        }

        public static bool operator ==(InputMemberBase<T> left, InputMemberBase<T> right)
        {
            // The static object.Equals returns true when both sides are null and false when only
            // one is, before it calls the override.
            return Equals(left, right);
        }

        public static bool operator !=(InputMemberBase<T> left, InputMemberBase<T> right)
        {
            return !Equals(left, right);
        }

        public override string ToString()
        {
            return $"{Type}: {Name}";
        }

        #endregion
    }
}
