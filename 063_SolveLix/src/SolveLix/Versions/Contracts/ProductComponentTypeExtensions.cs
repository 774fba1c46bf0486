/*
 * Maps a ProductComponentType value to the Guid declared on its enum member, looking the attribute
 * up by reflection on every call.
 */
using System;
using System.Linq;
using System.Reflection;

namespace SolveLix.Versions.Contracts;

public static class ProductComponentTypeExtensions
{
    /// <summary>
    /// Product component id
    /// </summary>
    /// <param name="value">Product component</param>
    /// <returns>Id</returns>
    public static Guid Id(this ProductComponentType value)
    {
        // The value must be a defined member: an undefined number such as 9 prints as "9",
        // GetMember finds nothing, and [0] throws.
        var customAttributes = value.GetType()
            .GetMember(value.ToString())[0]
            .GetCustomAttributes(typeof(ProductComponentTypeIdAttribute), false);

        // A member without the attribute yields Guid.Empty instead of throwing.
        return customAttributes.Any()
            ? ((ProductComponentTypeIdAttribute)customAttributes[0]).Id
            : Guid.Empty;
    }
}
