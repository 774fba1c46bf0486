/*
 * Resolves a system type name to the NativeTypes member whose SystemTypeName attribute carries
 * exactly that name, by reflecting over the enum's members.
 */
using System;
using System.Linq;

namespace SolveLix.Database.Oracle.Types
{
    public static class NativeTypesExtensions
    {
        public static NativeTypes ToNativeType(this Type type, string systemTypeName)
        {
            // Any type other than NativeTypes itself yields None.
            if (type != typeof(NativeTypes))
                return NativeTypes.None;

            foreach (var fieldObject in Enum.GetValues(type))
            {
                var attributes = type.GetMember(fieldObject.ToString()).First(info => info.DeclaringType == type).GetCustomAttributes(typeof(SystemTypeNameAttribute), false);
                // The comparison is ordinal and case-sensitive, the first match wins, and a name
                // with no attributed member falls through to None.
                if (attributes.Length > 0 && ((SystemTypeNameAttribute)attributes[0]).SystemTypeName == systemTypeName)
                    return (NativeTypes)fieldObject;
            }

            return NativeTypes.None;
        }
    }
}
