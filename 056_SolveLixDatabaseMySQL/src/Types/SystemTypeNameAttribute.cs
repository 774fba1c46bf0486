/*
 * Attribute carrying the MySQL type name that ToNativeType matches against.
 */
using System;

namespace SolveLix.Database.MySQL.Types;

public class SystemTypeNameAttribute(string systemTypeName) : Attribute
{
    public string SystemTypeName { get; } = systemTypeName;
}
