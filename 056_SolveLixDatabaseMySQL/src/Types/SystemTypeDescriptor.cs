using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.Database.MySQL.Types;

/// <summary>
/// Describes one MySQL column type; the flags are read from Config once, in the constructor.
/// </summary>
public sealed class SystemTypeDescriptor : ISystemTypeDescriptor
{
    private readonly Func<int, byte?, sbyte?, bool, IEnumerable<Guid>> _dataTypeProvider;

    internal SystemTypeDescriptor(string typeName, NativeTypes baseType, Func<int, byte?, sbyte?, bool, IEnumerable<Guid>> dataTypeProvider, string scriptName, SystemTypeConfigurations config)
    {
        _dataTypeProvider = dataTypeProvider;
        TypeName = typeName;
        BaseType = baseType;
        ScriptName = scriptName;
        Config = config;
    }

    /// <summary>
    /// Data types a column of this type holds; with includeSubtypes the wider types that can take
    /// its values follow the exact ones.
    /// </summary>
    public Guid[] GetDataTypes(int length, byte? precision, sbyte? scale, bool includeSubtypes = true)
        => _dataTypeProvider(length, precision, scale, includeSubtypes).ToArray();

    public NativeTypes BaseType { get; }
    public SystemTypeConfigurations Config { get; }
    public string TypeName { get; }
    public string ScriptName { get; }
    public bool IdentityAvaliable => Config.HasFlag(SystemTypeConfigurations.IdentityAvaliable);
    public bool HasLength => Config.HasFlag(SystemTypeConfigurations.HasLength);
    public bool HasPrecision => Config.HasFlag(SystemTypeConfigurations.HasPrecision);
    public bool HasScale => Config.HasFlag(SystemTypeConfigurations.HasScale);
    public bool HasCollation => Config.HasFlag(SystemTypeConfigurations.HasCollation);
    public bool IsLOB => Config.HasFlag(SystemTypeConfigurations.IsLOB);
    public bool IsLOBWithMax => Config.HasFlag(SystemTypeConfigurations.IsLOBWithMax);
    public bool IsVirtual => Config.HasFlag(SystemTypeConfigurations.IsVirtual);
    public bool IsUnicode => Config.HasFlag(SystemTypeConfigurations.IsUnicode);
    public bool IsDerived => false;

    public override string ToString() => IsVirtual ? BaseType.ToString() : ScriptName;
}
