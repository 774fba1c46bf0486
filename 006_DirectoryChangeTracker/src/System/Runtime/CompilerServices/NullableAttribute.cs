/*
 * Internal attribute holding nullable-reference flags as a byte array. The one-byte constructor
 * wraps its value in a single-element array, and the array constructor stores the given array as
 * is.
 */
using System;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter,
        AllowMultiple = false,
        Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
        public NullableAttribute(byte f)
        {
            NullableFlags = new byte[] { f };
        }

        public NullableAttribute(byte[] f)
        {
            NullableFlags = f;
        }
    }
}
