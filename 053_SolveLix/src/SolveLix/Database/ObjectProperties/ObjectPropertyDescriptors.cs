using System.Reflection;
using SolveLix.Compare.Contracts;
using SolveLix.Database.Contracts.ObjectProperties;

namespace SolveLix.Database.ObjectProperties;

/// <summary>
/// Descriptors of a platform's comparable properties. The display name of a key is the static
/// string property of TResources named like the key; a converter, when given, turns a value into
/// its display text.
/// </summary>
public abstract class ObjectPropertyDescriptors<TKey, TResources> : IObjectPropertyDescriptors
{
    private readonly Dictionary<TKey, IObjectPropertyDescriptor> _descriptors = new();

    protected void Add(TKey key, Delegate converter = null)
    {
        var name = typeof(TResources).GetProperty(key.ToString(), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
            ?.GetValue(null) as string;
        _descriptors[key] = new ObjectPropertyDescriptor(key, name ?? key.ToString(), converter);
    }

    protected void Add<T>(TKey key, Func<T, string> converter = null) => Add(key, (Delegate)converter);

    public IObjectPropertyDescriptor GetDescriptor(IObjectProperty property) => _descriptors[(TKey)property.Key];

    public IObjectPropertyDescriptor GetDescriptor(IComparedProperty property) => _descriptors[(TKey)property.Key];

    private sealed class ObjectPropertyDescriptor(object key, string displayName, Delegate converter) : IObjectPropertyDescriptor
    {
        public object Key { get; } = key;

        public string DisplayName { get; } = displayName;

        public string GetDisplayValue(object value) => converter != null
            ? (string)converter.DynamicInvoke(value)
            : value?.ToString();
    }
}
