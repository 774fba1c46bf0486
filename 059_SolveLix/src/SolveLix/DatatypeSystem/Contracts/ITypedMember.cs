namespace SolveLix.DatatypeSystem.Contracts
{
    /// <summary>
    /// A named member (field, property, parameter, input) that carries a data type.
    /// </summary>
    public interface ITypedMember : INamedObject, ICodeObject, ITyped
    {
    }

    /// <summary>
    /// A typed member that is referenced by its unique index within its owner (for example
    /// "$fields[3]" in filter expressions).
    /// </summary>
    public interface IUniqueTypedMember : ITypedMember, IUniqueIndexedMember
    {
    }
}
