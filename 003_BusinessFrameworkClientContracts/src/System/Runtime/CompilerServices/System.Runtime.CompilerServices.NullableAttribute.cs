// ReSharper disable once CheckNamespace

namespace System.Runtime.CompilerServices;

// Эта и последующие заглушки используются для поддержки C#-фич, которые не были реализованы в старом рантайме.

/// <summary>
/// Stub attribute for compiler
/// </summary>
[AttributeUsage(
    AttributeTargets.Class | AttributeTargets.Event | AttributeTargets.Field |
    AttributeTargets.GenericParameter | AttributeTargets.Parameter |
    AttributeTargets.Property | AttributeTargets.ReturnValue,
    AllowMultiple = false,
    Inherited = false)]
internal sealed class NullableAttribute : Attribute
{
    public readonly Byte[] NullableFlags;

    /// <summary>
    /// Single-byte form stores one flag for the whole type.
    /// </summary>
    public NullableAttribute(Byte e)
    {
        this.NullableFlags = new Byte[] { e };
    }

    /// <summary>
    /// Array form keeps one byte per nested type position; the array is stored as given.
    /// </summary>
    public NullableAttribute(Byte[] e)
    {
        this.NullableFlags = e;
    }
}
