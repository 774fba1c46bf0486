/*
 * Single shared input value of the DefaultValue kind: Clone returns the same instance, and Equals
 * checks only the other value's Type, so any IInputValue reporting DefaultValue counts as equal.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Screens;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs
{
    public sealed class DefaultInputValue : IInputValue, IEquatable<IInputValue>
    {
        public static readonly DefaultInputValue Instance = new DefaultInputValue();

        /// <summary>
        /// Private constructor keeps Instance the only object of this class.
        /// </summary>
        private DefaultInputValue()
        {
        }

        #region IContextCloneable<IInputValue> Implementation

        public IInputValue Clone(ICloneContext context)
        {
            return this;
        }

        #endregion

        #region IInputValue Implementation

        public InputValueType Type => InputValueType.DefaultValue;

        #endregion

        #region IEquatable<IInputValue> Implementation

        public bool Equals(IInputValue? other)
        {
            return other is not null && other.Type == Type;
        }

        #endregion
    }
}
