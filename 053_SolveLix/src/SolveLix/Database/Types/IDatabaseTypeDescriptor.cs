/*
 * Describes one database type: its id, script name and applicable size facets.
 */
namespace SolveLix.Database.Types;

public interface IDatabaseTypeDescriptor
{
    int Id { get; }

    bool HasLength { get; }

    bool HasPrecision { get; }

    bool HasScale { get; }

    bool IsUnicode { get; }

    string ScriptName { get; }
}
