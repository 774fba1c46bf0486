/*
 * Combinable flags naming the member kinds of a type that are accessed dynamically; each kind is a
 * separate bit.
 */
using System;

namespace System.Diagnostics.CodeAnalysis;

[Flags]
internal enum DynamicallyAccessedMemberTypes
{
    None = 0,
    PublicParameterlessConstructor = 1,
    PublicConstructors = 2,
    PublicMethods = 4,
    PublicFields = 8,
    PublicProperties = 16,
    PublicEvents = 32,
    PublicNestedTypes = 64,
    /// <summary>
    /// All bits are set, so this value includes every kind above.
    /// </summary>
    PublicMembers = -1
}
