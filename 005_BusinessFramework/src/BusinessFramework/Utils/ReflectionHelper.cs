using System;
using System.Reflection;

namespace BusinessFramework.Utils
{
    public static class ReflectionHelper
    {
        /// <summary>
        /// default(T) for the type: null for reference types, the zero value for value types.
        /// </summary>
        public static object GetDefault(Type type)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        /// <summary>
        /// The attribute of that type on the member (inherited ones too), or null.
        /// </summary>
        public static T GetAttribute<T>(this MemberInfo member) where T : Attribute
        {
            return (T)Attribute.GetCustomAttribute(member, typeof(T), true);
        }
    }
}
