/*
 * Declares an empty sealed attribute type in the Microsoft.CodeAnalysis namespace that carries no
 * data.
 */
namespace Microsoft.CodeAnalysis
{
    sealed class EmbeddedAttribute : System.Attribute
    { }
}
