/*
 * Attaches a system type name to the element it marks, and ToNativeType reads it from NativeTypes
 * members.
 */
using System;

namespace SolveLix.Database.Oracle.Types
{
    public class SystemTypeNameAttribute : Attribute
    {
        public SystemTypeNameAttribute(string systemTypeName)
        {
            SystemTypeName = systemTypeName;
        }

        public string SystemTypeName { get; }
    }
}
