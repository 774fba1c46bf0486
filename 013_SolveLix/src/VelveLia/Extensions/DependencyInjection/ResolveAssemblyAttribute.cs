using System;

namespace VelveLia.Extensions.DependencyInjection
{
  /// <summary>
  /// Represents an attribute that configures the assembly for dependency injection.
  /// </summary>
  [AttributeUsage(AttributeTargets.Assembly)]
  internal sealed class ResolveAssemblyAttribute : Attribute
  {
    private string _dependenciesMethod;

    /// <summary>
    /// Takes the name of the method that provides the assembly's dependencies; it is stored as
    /// given and not checked.
    /// </summary>
    public ResolveAssemblyAttribute(string dependenciesMethod)
    {
      _dependenciesMethod = dependenciesMethod;
    }

    /// <summary>
    /// Gets the name of the method in the current assembly that provides the dependencies for the assembly.
    /// </summary>
    /// <value>The name of the method that provides the dependencies for the assembly.</value>
    public string DependenciesMethod
    {
      get { return _dependenciesMethod; }
    }
  }
}
