/*
 * Defines an internal attribute that stores nullability annotations as a byte array, taking either
 * one flag or several. The CS1591 missing-XML-comment warning is switched off for the file.
 */
#pragma warning disable CS1591

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
#pragma warning disable CA1019 // Define accessors for attribute arguments
        /// <summary>
        /// A single flag is wrapped in a one-element array, so flag 1 becomes { 1 }.
        /// </summary>
        public NullableAttribute(byte flag)
        {
            NullableFlags = new[] { flag };
        }

        /// <summary>
        /// Keeps the caller's array reference, so later changes to that array stay visible here.
        /// </summary>
        public NullableAttribute(byte[] flags)
        {
            NullableFlags = flags;
        }
#pragma warning restore CA1019 // Define accessors for attribute arguments
    }

#pragma warning restore CS1591
}
