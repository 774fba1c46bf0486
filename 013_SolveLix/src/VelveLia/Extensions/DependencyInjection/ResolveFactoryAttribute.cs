/*
 * Attributes that describe factory generation. ResolveFactory marks a class with a lifetime,
 * scoped by default, and a SkipGenerateInterface flag. ResolveFactoryContract names an interface
 * type definition for each use, and the remaining markers tag constructors, parameters, and
 * classes or interfaces.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
  [AttributeUsage(AttributeTargets.Class)]
  internal sealed class ResolveFactoryAttribute : Attribute
  {
    public ResolveFactoryAttribute(
      ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped
    )
    {
      Lifetime = lifetime;
    }

    public ResolveDependencyLifetime Lifetime { get; }
    public bool SkipGenerateInterface { get; set; }
  }

  /// <summary>
  /// AllowMultiple lets one class declare several contract interfaces; CastParameters starts true
  /// and AllowNotSupportedMethods false unless set.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  internal sealed class ResolveFactoryContractAttribute : Attribute
  {
    public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
    {
      InterfaceTypeDefinition = interfaceTypeDefinition;
      CastParameters = true;
    }

    public Type InterfaceTypeDefinition { get; }
    public bool CastParameters { get; set; }
    public bool AllowNotSupportedMethods { get; set; }
  }

  /// <summary>
  /// This and the following attributes carry no data; their presence alone is the signal.
  /// </summary>
  [AttributeUsage(AttributeTargets.Constructor)]
  internal sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Parameter)]
  internal sealed class ResolveFactoryParameterAttribute : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Parameter)]
  internal sealed class ResolveFactoryServiceAttribute : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
  internal sealed class AsResolveFactoryParameterAttribute : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
  internal sealed class AsResolveFactoryServiceAttribute : Attribute
  {
  }
}
