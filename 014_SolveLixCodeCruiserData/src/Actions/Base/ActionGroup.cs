/*
 * Holds the child entries of a drop-down group and maps them to and from the JSON "actions"
 * property. The backing list _items is created on first use, either by Items, which builds its
 * AdvList from it, or by the serialization getter. Reading a document appends the read entries
 * through Items, and Clone copies each child with the same clone context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Actions.Base
{
    /// <summary>
    /// Named group of actions, shown as a drop-down.
    /// </summary>
    [Serializable]
    public sealed class ActionGroup : ActionItem
    {
        private List<IActionItem> _items;
        [NonSerialized]
        private AdvList<IActionItem> _itemsList;

        [JsonConstructor]
        public ActionGroup()
        {
        }

        private ActionGroup(ActionGroup origin, ICloneContext context) : base(origin, context)
        {
            // Each child clones itself with the shared context; a group whose list was never
            // created keeps a null list.
            _items = origin._items?.Select(i => i.Clone(context)).ToList();
        }

        [JsonIgnore]
        public override WorkActionItemType Type => WorkActionItemType.Group;

        [JsonIgnore]
        public AdvList<IActionItem> Items => _itemsList ??= new AdvList<IActionItem>(_items ??= []);

        /// <summary>
        /// Always written, even empty: the "actions" property is what marks a group in JSON.
        /// </summary>
        [JsonPropertyName("actions")]
        [JsonPropertyOrder(20)]
        [JsonInclude]
        [ListAsObjectJsonConverter(typeof(IActionItem))]
        internal List<IActionItem> ItemsForSerialization
        {
            get => _items ??= [];
            set => Items.AddRange(value);
        }

        public override IActionItem Clone(ICloneContext context) => new ActionGroup(this, context);
    }
}
