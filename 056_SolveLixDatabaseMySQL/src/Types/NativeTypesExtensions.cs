/*
 * Maps a MySQL type name to the NativeTypes member whose SystemTypeName attribute matches it,
 * using reflection over the enum.
 */
using System;
using System.Linq;

namespace SolveLix.Database.MySQL.Types;

public static class NativeTypesExtensions
{
    public static NativeTypes ToNativeType(this Type type, string systemTypeName)
    {
        // Any type other than NativeTypes yields None, as does a name that no member carries.
        if (type != typeof(NativeTypes))
            return NativeTypes.None;
        foreach (var i in Enum.GetValues(type))
        {
            var o = type.GetMember(i.ToString())
                .First(info => info.DeclaringType == type)
                .GetCustomAttributes(typeof(SystemTypeNameAttribute), false);
            // The string comparison is ordinal and case-sensitive, so "INT" does not match "int".
            // The first matching member in enum value order wins.
            if (o.Length > 0 && ((SystemTypeNameAttribute)o[0]).SystemTypeName == systemTypeName)
            {
                return (NativeTypes)i;
            }
        }

        return NativeTypes.None;
    }
}
