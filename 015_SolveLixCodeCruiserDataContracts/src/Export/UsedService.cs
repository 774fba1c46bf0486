/*
 * Describes a service dependency by its type, its variable name and a namespace that is resolved
 * later from an ICommonUsings. The namespace is kept as a selector so it can differ from one
 * usings set to another. A plain namespace string is wrapped as a selector that ignores its
 * argument.
 */
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Data.Contracts.Export;

using System;

public sealed class UsedService : IEquatable<UsedService>
{
    private readonly Func<ICommonUsings, string> _namespaceFunc;

    #region Construction

    public UsedService(Func<ICommonUsings, string> namespaceFunc, string type, string variableName, bool fromBase = false)
    {
        _namespaceFunc = namespaceFunc;
        Type = type;
        VariableName = variableName;
        FromBase = fromBase;
        PropertyName = variableName.ToPascalCase();
    }

    public UsedService(string ns, string type, string variableName, bool fromBase = false)
        : this(_ => ns, type, variableName, fromBase)
    {
    }

    #endregion Construction

    #region Properties

    public string Type { get; }

    public string VariableName { get; }

    public bool FromBase { get; set; }

    public string PropertyName { get; }

    #endregion Properties

    #region Methods

    public string GetNamespace(ICommonUsings usings)
        => _namespaceFunc(usings);

    #endregion Methods

    #region IEquatable<UsedService> Implementation

    /// <summary>
    /// Namespaces are compared after both are resolved against DummyCommonUsings.Instance, so u
    /// =&gt; u.Entities and a literal "Entities" count as equal. FromBase plays no part in
    /// equality.
    /// </summary>
    public bool Equals(UsedService other)
        => other != null &&
           string.Equals(GetNamespace(DummyCommonUsings.Instance), other.GetNamespace(DummyCommonUsings.Instance)) &&
           string.Equals(Type, other.Type) &&
           string.Equals(VariableName, other.VariableName);

    #endregion IEquatable<UsedService> Implementation

    #region Overrides

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        return obj is UsedService && Equals((UsedService)obj);
    }

    /// <summary>
    /// The namespace is left out of the hash. Equal services still share Type and VariableName, so
    /// their hashes match.
    /// </summary>
    public override int GetHashCode()
        => ((Type?.GetHashCode() ?? 0) * 397)
           ^ VariableName.GetHashCode();

    public override string ToString()
        => $"{GetNamespace(DummyCommonUsings.Instance)}.{Type} {VariableName}";

    #endregion Overrides
}
