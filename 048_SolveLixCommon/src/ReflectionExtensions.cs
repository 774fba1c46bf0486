using System;
using System.Reflection;

namespace SolveLix.Common
{
    public static class ReflectionExtensions
    {
        /// <summary>
        /// First custom attribute of the member (inherited ones included) that is a T; T may be an
        /// interface an attribute implements. Null when there is none.
        /// </summary>
        public static T GetAttribute<T>(this MemberInfo member) where T : class
        {
            foreach (var attribute in member.GetCustomAttributes(true))
                if (attribute is T match) return match;
            return null;
        }

        /// <summary>
        /// The value a field of the type has before it is set: null for reference and nullable
        /// types, zero for other value types.
        /// </summary>
        public static object GetDefault(this Type type) =>
            type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;

        /// <summary>
        /// The public method of that name taking one argType parameter.
        /// </summary>
        public static MethodInfo GetMethodInfo(this Type type, string name, Type argType) => type.GetMethod(name, new[] { argType });
    }
}
