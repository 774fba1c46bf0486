using System.Reflection;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi;

/// <summary>
/// Literal written into the document for an enum member.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
internal sealed class ValueAttribute(object value) : Attribute
{
    public object Value { get; } = value;
}

internal static class ValueAttributeExtensions
{
    /// <summary>
    /// The member's <see cref="ValueAttribute"/> literal, or its name when it has none.
    /// </summary>
    public static T Value<T>(this Enum member)
    {
        var attribute = member.GetType().GetField(member.ToString())?.GetCustomAttribute<ValueAttribute>();
        return (T)(attribute?.Value ?? member.ToString());
    }

    public static string Value(this Enum member) => member.Value<string>();
}
