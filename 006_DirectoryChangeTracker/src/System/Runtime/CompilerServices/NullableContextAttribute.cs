/*
 * Internal attribute holding one nullability byte for a class, struct, method, interface or
 * delegate. The constructor stores the byte in Flag.
 */
using System;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate,
        AllowMultiple = false,
        Inherited = false)]
    internal sealed partial class NullableContextAttribute : Attribute
    {
        public NullableContextAttribute(byte f)
        {
            Flag = f;
        }
    }
}
