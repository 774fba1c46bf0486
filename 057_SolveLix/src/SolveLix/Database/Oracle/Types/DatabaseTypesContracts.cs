/*
 * Describes an Oracle type through its native base type, its flag set and one boolean per
 * capability, plus a type name and a script name; a helper registers a descriptor under a list of
 * names.
 */
using System.Collections.Generic;

namespace SolveLix.Database.Oracle.Types
{
    public interface ISystemTypeDescriptor
    {
        NativeTypes BaseType { get; }
        SystemTypeConfigurations Config { get; }

        /// <summary>
        /// The field comparer reads these three to decide which size properties to emit; IsDerived
        /// below has no matching SystemTypeConfigurations flag.
        /// </summary>
        bool HasLength { get; }
        bool HasPrecision { get; }
        bool HasScale { get; }

        string TypeName { get; }
        string ScriptName { get; }

        bool HasCollation { get; }
        bool IsLOB { get; }
        bool IsLOBWithMax { get; }
        bool IsVirtual { get; }
        bool IsDerived { get; }
    }

    public interface ISystemTypeHelper
    {
        /// <summary>
        /// Takes the concrete SystemTypeDescriptor class rather than the interface, together with
        /// the names to file it under.
        /// </summary>
        void AddDescriptor(SystemTypeDescriptor descriptor, List<string> names);
    }
}
