namespace Microsoft.CodeAnalysis;

/// <summary>
/// Indicates that a type should be copied into the consuming assembly. This is used to polyfill existing types with
/// new language/runtime features for consumers who are targeting older TFMs.
/// </summary>
#if SOURCE_GENERATOR_PROJECT
public
#else
internal
#endif
    sealed class EmbeddedAttribute : System.Attribute
{
}
