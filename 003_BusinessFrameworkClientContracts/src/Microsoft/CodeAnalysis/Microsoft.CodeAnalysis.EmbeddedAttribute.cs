namespace Microsoft.CodeAnalysis; 

/// <summary>
/// Indicates that the specified declaration should be embedded into the containing assembly.
/// </summary>
internal sealed class EmbeddedAttribute : global::System.Attribute;
