namespace SolveLix.CodeCruiser.Data.Screens;

using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.Data.Contracts.Serialization;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

/// <summary>
/// A type of item that wraps content causing it to take full size.
/// </summary>
[Serializable]
public abstract class ScreenContentContainerItem
    : ScreenItem
{
    /// <summary>
    /// Creates a new instance of a content container item.
    /// </summary>
    protected ScreenContentContainerItem() 
    {
        AddItem(ScreenItemType.GridLayout);
    }

    /// <summary>
    /// Creates a new instance of a content container item.
    /// </summary>
    /// <param name="origin">The source for the new instance.</param>
    /// <param name="context">The context for the cloning operation.</param>
    protected ScreenContentContainerItem(
        ScreenContentContainerItem origin,
        ICloneContext context) 
        : base(origin, context)
    {
    }

    /// <summary>
    /// Gets the internal list for serialization purposes.
    /// </summary>
    [JsonPropertyName("content")]
    [JsonPropertyOrder(30)]
    [JsonInclude]
    [ListAsObjectJsonConverter(typeof(IScreenItem))]
    internal List<IScreenItem> ContentForSerialization
    {
        get
        {
            var container = Content.ReduceGridLayout();
            if (container == null)
            {
                return [];
            }

            return [container];
        }

        set
        {
            // Missing or empty content keeps the layout the constructor created.
            if(value == null || value.Count == 0)
            {
                return;
            }
            // More than one item is reported as invalid JSON.
            if (value.Count != 1)
            {
                throw new JsonException("Invalid content");
            }
            var content = value[0];
            if(content is GridLayout)
            {
                // The constructor already added a layout; clearing first keeps exactly one child
                // instead of appending a second.
                ResetChildren(this);
                Children.Add(content);
            }
            else
            {
                // Any other single item is placed inside the existing layout rather than replacing
                // it.
                Content.Children.Add(content);
            }
        }
    }

    /// <summary>
    /// Gets the content for the item.
    /// </summary>
    [JsonIgnore]
    public GridLayout Content
    {
        // The cast throws if the first child is not a GridLayout.
        get => (GridLayout)Children[0];
    }

    /// <summary>
    /// Gets a flag indicating if an item may be added to the list.
    /// </summary>
    /// <param name="item">The item to add.</param>
    /// <returns>True if the item may be added.</returns>
    protected override bool BeforeAddChild(IScreenItem item)
    {
        // Adding is allowed only while empty, so at most one child exists.
        return Children.Count == 0;
    }

    /// <summary>
    /// Gets a flag indicating if an item may be removed from the list.
    /// </summary>
    /// <param name="item">The item to remove.</param>
    /// <returns>True if the item may be removed.</returns>
    protected override bool BeforeRemoveChild(IScreenItem item)
    {
        // Removal is always refused, so the layout stays in place.
        return false;
    }
}
