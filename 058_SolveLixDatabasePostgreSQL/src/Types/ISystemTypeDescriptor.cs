namespace SolveLix.Database.PostgreSQL.Types
{
    /// <summary>
    /// Describes one PostgreSQL column type.
    /// </summary>
    public interface ISystemTypeDescriptor
    {
        NativeTypes BaseType { get; }
        SystemTypeConfigurations Config { get; }
        string TypeName { get; }
        string ScriptName { get; }
        bool IsDerived { get; }
    }
}
