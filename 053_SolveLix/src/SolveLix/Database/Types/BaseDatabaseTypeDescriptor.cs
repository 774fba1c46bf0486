/*
 * Holds a data type's numeric id and script name, fixed at construction, and leaves to subclasses
 * whether the type takes length, precision or scale and whether it is Unicode.
 */
namespace SolveLix.Database.Types;

public abstract class BaseDatabaseTypeDescriptor(int id, string scriptName) : IDatabaseTypeDescriptor
{
    public int Id { get; private set; } = id;
    public string ScriptName { get; private set; } = scriptName;

    public abstract bool HasLength { get; }
    public abstract bool HasPrecision { get; }
    public abstract bool HasScale { get; }
    public abstract bool IsUnicode { get; }
}
