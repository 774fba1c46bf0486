/*
 * Maps a PostgreSQL type name to a NativeTypes member by reading each member's SystemTypeName
 * attribute through reflection and returning the first exact, case-sensitive match. Any type other
 * than NativeTypes, and any name with no match, yields NativeTypes.None.
 */
using System.Linq;

namespace SolveLix.Database.PostgreSQL.Types
{
    public static class NativeTypesExtensions
    {
        public static NativeTypes ToNativeType(this System.Type type, string systemTypeName)
        {
            if (type != typeof(NativeTypes)) return NativeTypes.None;
            foreach (var value in System.Enum.GetValues(type))
            {
                // DeclaringType filtering picks the enum field itself; members without the
                // attribute give an empty array and are skipped.
                var attributes = type.GetMember(value.ToString())
                    .First(info => info.DeclaringType == type)
                    .GetCustomAttributes(typeof(SystemTypeNameAttribute), false);
                if (attributes.Length != 0 && ((SystemTypeNameAttribute)attributes[0]).SystemTypeName == systemTypeName)
                {
                    return (NativeTypes)value;
                }
            }
            return NativeTypes.None;
        }
    }

    public class SystemTypeNameAttribute : System.Attribute
    {
        public SystemTypeNameAttribute(string systemTypeName)
        {
            SystemTypeName = systemTypeName;
        }
        public string SystemTypeName { get; }
    }
}
