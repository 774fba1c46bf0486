using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.Common
{
    public static class TypeExtensions
    {
        private static readonly Dictionary<Type, string> Aliases = new Dictionary<Type, string>
        {
            { typeof(bool), "bool" }, { typeof(byte), "byte" }, { typeof(sbyte), "sbyte" }, { typeof(char), "char" },
            { typeof(short), "short" }, { typeof(ushort), "ushort" }, { typeof(int), "int" }, { typeof(uint), "uint" },
            { typeof(long), "long" }, { typeof(ulong), "ulong" }, { typeof(float), "float" }, { typeof(double), "double" },
            { typeof(decimal), "decimal" }, { typeof(string), "string" }, { typeof(object), "object" }
        };

        /// <summary>
        /// The name a C# source would use for the type: keyword aliases, T? for nullable value types,
        /// T[] for arrays and Name&lt;Args&gt; for generics; other types by their name, or by their full
        /// name when <paramref name="fullName"/> is set.
        /// </summary>
        public static string GetTypeCodeName(this Type type, bool fullName = false)
        {
            if (Aliases.TryGetValue(type, out var alias))
                return alias;
            if (type.IsArray)
                return type.GetElementType().GetTypeCodeName(fullName) + "[]";
            var underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
                return underlying.GetTypeCodeName(fullName) + "?";
            var name = fullName ? type.FullName ?? type.Name : type.Name;
            if (!type.IsGenericType)
                return name;
            name = name.Substring(0, name.IndexOf('`'));
            return $"{name}<{string.Join(", ", type.GetGenericArguments().Select(a => a.GetTypeCodeName(fullName)))}>";
        }
    }
}
