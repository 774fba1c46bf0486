using Microsoft.CodeAnalysis;

#pragma warning disable IDE0040
namespace System.Runtime.CompilerServices;

#nullable enable
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event |
    AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
[Embedded]
internal sealed partial class NullableAttribute : Attribute
{
    // This is applied to a symbol it specifies the nullable flags for that symbol
    public NullableAttribute(byte flag) => NullableFlags = new byte[] { flag };

    // If present on a type declaration, specifies the Nullable flags for all the unattributed types in that declaration
    public NullableAttribute(byte[] flags) => NullableFlags = flags;
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface |
    AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
[Embedded]
internal sealed partial class NullableContextAttribute : Attribute
{
    /// <summary>
    /// Stores a single nullable flag for the declaration it marks.
    /// </summary>
    public NullableContextAttribute(byte flag) => Flag = flag;
}

[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
[Embedded]
internal sealed partial class RefSafetyRulesAttribute : Attribute
{
    /// <summary>
    /// Records a version number for the module it is applied to.
    /// </summary>
    public RefSafetyRulesAttribute(int version) => this.Version = version;
}
