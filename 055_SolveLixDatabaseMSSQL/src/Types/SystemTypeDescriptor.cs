using System;
using System.Collections.Generic;

namespace SolveLix.Database.MSSQL.Types
{
    /// <summary>
    /// Describes one SQL Server column type: its id, script name and the data types it holds.
    /// </summary>
    public class SystemTypeDescriptor
    {
        internal SystemTypeDescriptor(short id, string scriptName, NativeTypes baseType, SystemTypeConfigurations config, params Guid[] dataTypes)
        {
            Id = id;
            ScriptName = scriptName;
            BaseType = baseType;
            Config = config;
            DataTypes = dataTypes;
        }

        protected SystemTypeDescriptor(SystemTypeDescriptor origin)
            : this(origin.Id, origin.ScriptName, origin.BaseType, origin.Config, [.. origin.DataTypes])
        {
        }

        /// <summary>
        /// Type id as sys.columns reports it; the value MSSQLFieldSettings stores.
        /// </summary>
        public short Id { get; }

        public string ScriptName { get; }

        public NativeTypes BaseType { get; }

        internal SystemTypeConfigurations Config { get; }

        /// <summary>
        /// Data types a column of this type holds, the nearest first.
        /// </summary>
        public IReadOnlyList<Guid> DataTypes { get; }

        public bool HasLength => Config.HasFlag(SystemTypeConfigurations.HasLength);
        public bool HasPrecision => Config.HasFlag(SystemTypeConfigurations.HasPrecision);
        public bool HasScale => Config.HasFlag(SystemTypeConfigurations.HasScale);
        public bool IdentityAvaliable => Config.HasFlag(SystemTypeConfigurations.IdentityAvaliable);
        public bool IsUnicode => Config.HasFlag(SystemTypeConfigurations.IsUnicode);

        public override string ToString() => ScriptName;
    }

    /// <summary>
    /// A type descriptor that carries extra content of the caller's choice.
    /// </summary>
    public class SystemTypeDescriptor<TContent> : SystemTypeDescriptor where TContent : class
    {
        public SystemTypeDescriptor(SystemTypeDescriptor descriptor, TContent content)
            : base(descriptor)
        {
            Content = content;
        }

        public TContent Content { get; }
    }

    [Flags]
    internal enum SystemTypeConfigurations
    {
        None = 0,
        HasLength = 1,
        HasPrecision = 2,
        HasScale = 4,
        IdentityAvaliable = 8,
        IsUnicode = 16
    }
}
