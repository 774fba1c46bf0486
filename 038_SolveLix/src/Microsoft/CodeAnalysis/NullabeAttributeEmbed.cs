#pragma warning disable

namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Marks the compiler support types declared here as embedded in this assembly only.
    /// </summary>
    [global::System.AttributeUsage(global::System.AttributeTargets.Class | global::System.AttributeTargets.Struct | global::System.AttributeTargets.Enum | global::System.AttributeTargets.Constructor | global::System.AttributeTargets.Method | global::System.AttributeTargets.Property | global::System.AttributeTargets.Field | global::System.AttributeTargets.Event | global::System.AttributeTargets.Interface | global::System.AttributeTargets.Delegate)]
    sealed class EmbeddedAttribute : global::System.Attribute
    {
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// This attribute is used to represent the nullability of reference types used in generic instantiation.
    /// See http://github.com/dotnet/csharplang/issues/112 for the design.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    sealed class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;

        /// <summary>
        /// A single flag is stored as a one-element array, so readers always see NullableFlags as
        /// an array.
        /// </summary>
        public NullableAttribute(byte arg)
        {
            NullableFlags = new byte[] { arg };
        }

        /// <summary>
        /// The array is stored as given, without copying it.
        /// </summary>
        public NullableAttribute(byte[] args)
        {
            NullableFlags = args;
        }
    }

    /// <summary>
    /// This attribute is used to represent the default nullablity for a <em>type </em>of a
    /// member declared within this type if has not specified explicitly.
    /// </summary>
    /// <remarks>
    /// See http://github.com/dotnet/csharplang/issues/112 for the design.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    sealed class NullableContextAttribute : Attribute
    {
        public readonly byte Flag;

        /// <summary>
        /// One flag gives the default nullability for members of the marked type or method.
        /// </summary>
        public NullableContextAttribute(byte arg)
        {
            Flag = arg;
        }
    }
}
