/*
 * Assembly-level attribute that stores a dependencies method name given as a string.
 */
namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Assembly)]
internal sealed class ResolveAssemblyAttribute : Attribute
{
    public ResolveAssemblyAttribute(string dependenciesMethod)
    {
        DependenciesMethod = dependenciesMethod;
    }

    public string DependenciesMethod { get; }
}
