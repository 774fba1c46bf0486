// ReSharper disable once CheckNamespace

namespace System.Runtime.CompilerServices;

/// <summary>
/// Stub attribute for compiler
/// </summary>
[AttributeUsage(
    AttributeTargets.Class | AttributeTargets.Delegate |
    AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Struct,
    AllowMultiple = false,
    Inherited = false)]
internal sealed class NullableContextAttribute : Attribute
{
    public readonly Byte Flag;

    /// <summary>
    /// Sets the default nullability byte for members in the annotated scope.
    /// </summary>
    public NullableContextAttribute(Byte e)
    {
        this.Flag = e;
    }
}
