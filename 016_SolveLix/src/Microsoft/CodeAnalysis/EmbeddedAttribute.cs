/// <summary>
/// This effectively copies C# 11's embedded attribute for the purposes of backporting this feature to
/// C# 8+.
/// </summary>
namespace Microsoft.CodeAnalysis
{
    using System;

    /// <summary>
    /// Marker with no members, tagging types embedded only for this assembly.
    /// </summary>
    internal sealed class EmbeddedAttribute : Attribute
    {
    }
}
