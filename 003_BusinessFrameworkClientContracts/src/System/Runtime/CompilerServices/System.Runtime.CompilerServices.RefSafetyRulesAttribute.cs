// ReSharper disable once CheckNamespace

namespace System.Runtime.CompilerServices;

/// <summary>
/// Stub attribute for compiler
/// </summary>
[global::System.AttributeUsage(
    global::System.AttributeTargets.Module,
    AllowMultiple = false,
    Inherited = false)]
internal sealed class RefSafetyRulesAttribute : Attribute
{
    public readonly int Version;

    /// <summary>
    /// The compiler writes the ref safety rules version into this module-level attribute.
    /// </summary>
    public RefSafetyRulesAttribute(int e)
    {
        this.Version = e;
    }
}
