/*
 * Attributes that declare how types take part in dependency registration. ResolveDependency marks
 * a class or interface with a lifetime, which is scoped unless stated, and an optional custom
 * factory method name. ResolveDependencyIgnore carries a lifetime on a class, and ResolveAssembly
 * names a dependencies method at assembly level. The attributes only hold these values; nothing
 * here acts on them.
 */
namespace VelveLia.Extensions.DependencyInjection
{
    using System;

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class ResolveDependencyAttribute : Attribute
    {
        public ResolveDependencyAttribute(
            ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            this.Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }

        public string CustomFactoryMethodName { get; set; }
    }

    /// <summary>
    /// With Inherited = false, a subclass of a marked class does not report this attribute when
    /// attributes are read with inheritance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        public ResolveDependencyIgnoreAttribute(
            ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            this.Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ResolveAssemblyAttribute : Attribute
    {
        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            this.DependenciesMethod = dependenciesMethod;
        }

        public string DependenciesMethod { get; }
    }
}
