#pragma warning disable 1591

namespace System.Runtime.CompilerServices
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Reserved to be used by the compiler for tracking metadata.
    /// This class should not be used by developers in source code.
    /// 
    /// These definitions replicate the ones introduced in .NET 5.0, 
    /// allowing library maintainers to compile projects targetting earlier versions of .NET.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event |
        AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter,
        AllowMultiple = false, Inherited = false)]
    sealed class NullableAttribute : Attribute
    {
        /// <summary>
        /// One flag per type level; the single-byte constructor stores a one-element array.
        /// </summary>
        public readonly byte[] NullableFlags;

        // Implement a constructor for single and array versions of the attribute.
        public NullableAttribute(byte b) => NullableFlags = new byte[] { b };
        public NullableAttribute(byte[] b) => NullableFlags = b;
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Reserved to be used by the compiler for tracking metadata.
    /// This class should not be used by developers in source code.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [AttributeUsage(
        AttributeTargets.Module,
        AllowMultiple = false, Inherited = false)
    ]
    sealed class RefSafetyRulesAttribute : Attribute
    {
        /// <summary>
        /// Version of the ref safety rules the module was compiled with.
        /// </summary>
        public readonly int Version;

        public RefSafetyRulesAttribute(int version) => Version = version;
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Reserved to be used by the compiler for tracking metadata.
    /// This class should not be used by developers in source code.
    /// 
    /// These definitions replicate the ones introduced in .NET 5.0, 
    /// allowing library maintainers to compile projects targetting earlier versions of .NET.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [AttributeUsage(
            AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate,

            // Multiple is not allowed, otherwise API surface will break: https://github.com/dotnet/roslyn/issues/43722
            AllowMultiple = false, Inherited = false)
    ]
    sealed class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// Default nullability flag for the members in this context.
        /// </summary>
        public readonly byte Flag;

        public NullableContextAttribute(byte b) => Flag = b;
    }
}
