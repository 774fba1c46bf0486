/*
 * Defines an internal attribute holding one nullability byte for a type, method or delegate. The
 * CS1591 warning is suppressed around it.
 */
#pragma warning disable CS1591

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableContextAttribute : Attribute
    {
#pragma warning disable CA1019 // Define accessors for attribute arguments
        /// <summary>
        /// Stores the flag unchanged.
        /// </summary>
        public NullableContextAttribute(byte flag)
        {
            Flag = flag;
        }
#pragma warning restore CA1019 // Define accessors for attribute arguments
    }

#pragma warning restore CS1591
}
