/*
 * Keeps one clone per original screen item while a graph of items is copied, so repeated
 * references share a clone; items clone themselves through this context.
 */
namespace SolveLix.CodeCruiser.Data.Screens;

using System;
using System.Collections.Generic;
using Contracts.Screens;

public class CloneContext : ICloneContext
{
    private readonly Dictionary<IScreenItem, IScreenItem> _dict = new();

    public virtual T? GetCloneItem<T>(T? item, bool isLink)
    {
        if (item is null)
            return default;
        if (item is not IScreenItem si)
            throw new ArgumentException($"Item must inherits from {nameof(IScreenItem)}", nameof(item));

        if (!_dict.TryGetValue(si, out var cloneItem))
        {
            cloneItem = si.Clone(this);
            // Clone receives this context and can add entries while running, so the key is checked
            // again because Add throws on duplicates.
            if (!_dict.ContainsKey(si))
                _dict.Add(si, cloneItem);
        }

        return (T)cloneItem;
    }

    /// <summary>
    /// Dictionary.Add throws if origin already has a clone.
    /// </summary>
    public void ForceAddItem<T>(T origin, T clone) where T : IScreenItem => _dict.Add(origin, clone);
}
