/// This file defines an internal class used by the C# compiler when using certain features. 
/// This allows some projects (including NuGet packages) to multi-target and support older 
/// .Net framework and C# versions, while still using new language features.
namespace Microsoft.CodeAnalysis
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Kept out of code coverage since it holds no logic.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class EmbeddedAttribute : Attribute
    { }
}
