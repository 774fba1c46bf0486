#pragma warning disable
namespace Microsoft.CodeAnalysis
{
#if !CodeAnalysisEmbedAttribute
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
#endif
    [System.AttributeUsage(
        System.AttributeTargets.Class | System.AttributeTargets.Interface | System.AttributeTargets.Delegate |
        System.AttributeTargets.Struct | System.AttributeTargets.Enum,
        Inherited = false
    )]
    internal sealed class EmbeddedAttribute : System.Attribute
    {
	    public EmbeddedAttribute(){}
    }
}
namespace System.Runtime.CompilerServices
{
    // This attribute is used to represent the nullability of reference types in method signatures in metadata
    // in a more integrated fashion with the type, rather than through a method-level attribute.
    // https://github.com/dotnet/roslyn/issues/36720#issuecomment-552775718
    // https://github.com/dotnet/csharplang/blob/master/meetings/2019/LDM-2019-05-15.md#attributes-in-metadata-for-nullability
#if !ReadOnlyNullableAttribute
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
#endif
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Property | System.AttributeTargets.Field | System.AttributeTargets.Event | System.AttributeTargets.Parameter | System.AttributeTargets.ReturnValue | System.AttributeTargets.GenericParameter,
                           AllowMultiple = false,
                           Inherited = false)]
    [Microsoft.CodeAnalysis.Embedded]
    internal sealed class NullableAttribute : System.Attribute
    {
        public readonly byte[] NullableFlags;
        public NullableAttribute(byte a)
        {
            NullableFlags = new byte[] { a };
        }

        public NullableAttribute(byte[] a)
        {
            NullableFlags = a;
        }
    }

    // Same with the NullableAttribute (explained above) but for context.
    // https://github.com/dotnet/roslyn/blob/master/docs/features/nullable-metadata.md
    // https://github.com/dotnet/roslyn/issues/36720#issuecomment-552775718
    ///https://github.com/dotnet/csharplang/blob/master/meetings/2019/LDM-2019-05-15.md#attributes-in-metadata-for-nullability
#if !ReadOnlyNullableAttribute
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
#endif
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Delegate | System.AttributeTargets.Method | System.AttributeTargets.Interface,
                            AllowMultiple = false,
                            Inherited = false)]
    [Microsoft.CodeAnalysis.Embedded]
    internal sealed class NullableContextAttribute : System.Attribute
    {
        public readonly byte Flag;
        public NullableContextAttribute(byte a)
        {
            Flag = a;
        }
    }

#if !RefSafetyRulesAttribute
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
#endif
    [System.AttributeUsage(System.AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    [Microsoft.CodeAnalysis.Embedded]
    internal sealed class RefSafetyRulesAttribute : System.Attribute
    {
        public readonly int Version;
        public RefSafetyRulesAttribute(int a)
        {
            Version = a;
        }
    }
}
