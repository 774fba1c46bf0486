/*
 * Base node of a screen tree, holding child items and the action tree shown on the node, with lazy
 * wrappers over backing lists. Serialization is driven from outside in separate passes: the
 * ScreenTree methods call each item's internal hook, and the ActionTree methods call the hooks of
 * every action, nested ones included, found on the walked items. Each pass takes a visited set,
 * which Walk uses to visit each item once, depth first, parent before children. Cloning registers
 * the clone with the clone context before copying children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Actions.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Data;
using SolveLix.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Screens
{
    /// <summary>
    /// Node of a screen tree: holds child items and the actions shown on it. Children are added
    /// through <see cref="Children"/>, which asks <see cref="BeforeAddChild"/> and
    /// <see cref="BeforeRemoveChild"/> first.
    /// </summary>
    [Serializable]
    public abstract class ScreenItem : BaseTreeItemModel, IScreenItem
    {
        /// <summary>
        /// Backing lists stay null until first use; the AdvList wrappers built over them are
        /// excluded from binary serialization and are rebuilt on demand.
        /// </summary>
        private List<IScreenItem> _children;
        [NonSerialized]
        private AdvList<IScreenItem> _childrenList;
        private List<IActionItem> _actions;
        [NonSerialized]
        private AdvList<IActionItem> _actionsList;

        protected ScreenItem()
        {
        }

        /// <summary>
        /// Registers the clone in the context before children are cloned, so links inside the tree
        /// resolve to the new items. Children and actions are copied past the add hooks.
        /// </summary>
        protected ScreenItem(ScreenItem origin, ICloneContext context) : base(origin)
        {
            HandleBeforeForceAddItemToContext(origin);
            context.ForceAddItem<IScreenItem>(origin, this);
            // Children come from the context's GetCloneItem and actions from their own Clone with
            // the same context; the wrappers are built later over these lists.
            _children = origin._children?.Select(c => context.GetCloneItem(c, false)).ToList();
            _actions = origin._actions?.Select(a => a.Clone(context)).ToList();
        }

        [JsonIgnore]
        public abstract ScreenItemType Type { get; }

        [JsonIgnore]
        public virtual ActionType[] SupportedActionTypes => [];

        /// <summary>
        /// Grid layouts, tab layouts and split containers count as layout; tabs and block regions
        /// do not.
        /// </summary>
        [JsonIgnore]
        public bool IsLayout => Type is ScreenItemType.GridLayout or ScreenItemType.TabLayout or ScreenItemType.SplitContainer;

        [JsonIgnore]
        public bool IsContentContainer => this is ScreenContentContainerItem;

        [JsonIgnore]
        public bool IsContent => Type == ScreenItemType.BlockRegion;

        [JsonIgnore]
        public virtual ScreenItemType SupportedChildrenItems => ScreenItemType.None;

        [JsonIgnore]
        public AdvList<IScreenItem> Children =>
            _childrenList ??= new AdvList<IScreenItem>(_children ??= [], BeforeAddChild, BeforeRemoveChild);

        /// <summary>
        /// Adding runs BindAction, which sets the action's owner to this item; the remove check
        /// accepts every action.
        /// </summary>
        [JsonIgnore]
        public AdvList<IActionItem> Actions => _actionsList ??= new AdvList<IActionItem>(_actions ??= [], BindAction, _ => true);

        IAdvList<IActionItem> IActionOwner.Actions => Actions;

        /// <summary>
        /// Reads the backing list, so the wrapper is not built; a null or empty list gives false.
        /// </summary>
        [JsonIgnore]
        public bool HasActions => _actions is { Count: > 0 };

        [JsonIgnore]
        public string CodeName => NameNormalization.Direct(Name);

        /// <summary>
        /// Children of a grid layout; other items write their children under their own names.
        /// </summary>
        [JsonPropertyName("items")]
        [JsonPropertyOrder(-1)]
        [JsonInclude]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [ListAsObjectJsonConverter(typeof(IScreenItem))]
        internal List<IScreenItem> ItemsForSerialization
        {
            // Only a GridLayout writes its children here; every other item returns null, which the
            // WhenWritingNull rule leaves out.
            get => this is GridLayout ? _children.NullIfEmpty() : null;
            set => Children.AddRange(value);
        }

        [JsonPropertyName("actions")]
        [JsonPropertyOrder(25)]
        [JsonInclude]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [ListAsObjectJsonConverter(typeof(IActionItem))]
        internal List<IActionItem> ActionsForSerialization
        {
            // Reading appends to Actions, keeping any actions already present.
            get => _actions.NullIfEmpty();
            set => Actions.AddRange(value);
        }

        public string GetResourcePrefix() => CodeName;

        public virtual string GetMethodPrefix() => CodeName;

        public abstract IScreenItem Clone(ICloneContext cloneContext);

        /// <summary>
        /// Creates a default item of the given type and adds it as a child.
        /// </summary>
        public ScreenItem AddItem(ScreenItemType type)
        {
            // Only the listed types can be created; any other throws
            // UnsupportedScreenItemTypeException with the requested type and this item's type. A
            // tab layout starts from its default configuration rather than empty.
            ScreenItem item = type switch
            {
                ScreenItemType.GridLayout => new GridLayout(),
                ScreenItemType.TabLayout => TabLayout.CreateDefaultConfiguration(),
                ScreenItemType.Tab => new Tab(),
                ScreenItemType.BlockRegion => new BlockRegion(),
                ScreenItemType.SplitContainer => new SplitContainer(),
                _ => throw new UnsupportedScreenItemTypeException(type, Type)
            };
            Children.Add(item);
            return item;
        }

        /// <summary>
        /// Drops all children without asking the remove hook.
        /// </summary>
        protected static void ResetChildren(ScreenItem item)
        {
            // Clears the backing list in place, so an existing Children wrapper over it sees the
            // empty list too; a list that was never created stays null.
            item._children?.Clear();
        }

        protected virtual bool BeforeAddChild(IScreenItem item) => true;

        protected virtual bool BeforeRemoveChild(IScreenItem item) => true;

        /// <summary>
        /// Called on a clone with its origin before the clone is registered in the clone context.
        /// </summary>
        protected virtual void HandleBeforeForceAddItemToContext(ScreenItem item)
        {
        }

        private bool BindAction(IActionItem action)
        {
            // A null action is answered false by this add hook and gets no owner.
            if (action == null)
                return false;
            action.BindedOwner = this;
            return true;
        }

        internal virtual void BeforeJsonSerializationInternal(ScreenJsonSerializationContext context)
        {
        }

        internal virtual void AfterJsonDeserializationInternal(ScreenJsonSerializationContext context, JsonSerializerOptions options)
        {
        }

        internal virtual void CleanUpJsonSerializationInternal()
        {
        }

        #region Tree walks of the JSON hooks

        /// <summary>
        /// Each walk visits an item once, even when it is reachable by more than one path.
        /// </summary>
        internal void BeforeJsonSerializationScreenTree(ScreenJsonSerializationContext context, HashSet<ScreenItem> visited)
        {
            // The visited set must be fresh for each pass: one reused from an earlier pass makes
            // this pass skip every item already recorded.
            foreach (var item in Walk(visited))
                item.BeforeJsonSerializationInternal(context);
        }

        internal void AfterJsonDeserializationScreenTree(ScreenJsonSerializationContext context, JsonSerializerOptions options, HashSet<ScreenItem> visited)
        {
            foreach (var item in Walk(visited))
                item.AfterJsonDeserializationInternal(context, options);
        }

        internal void CleanUpScreenTree(HashSet<ScreenItem> visited)
        {
            foreach (var item in Walk(visited))
                item.CleanUpJsonSerializationInternal();
        }

        internal void BeforeJsonSerializationActionTree(ScreenJsonSerializationContext context, HashSet<ScreenItem> visited)
        {
            // Walks the items first, then each item's action tree recursively; OfType skips
            // actions that do not implement the hook interface.
            foreach (var action in Walk(visited).SelectMany(i => i.Actions.Recursive()).OfType<ICustomJsonSerializable<IActionSerializationContext>>())
                action.BeforeJsonSerialization(context);
        }

        internal void AfterJsonDeserializationActionTree(ScreenJsonSerializationContext context, JsonSerializerOptions options, HashSet<ScreenItem> visited)
        {
            foreach (var action in Walk(visited).SelectMany(i => i.Actions.Recursive()).OfType<ICustomJsonSerializable<IActionSerializationContext>>())
                action.AfterJsonDeserialization(context, options);
        }

        internal void CleanUpActionTree(HashSet<ScreenItem> visited)
        {
            foreach (var action in Walk(visited).SelectMany(i => i.Actions.Recursive()).OfType<ICustomJsonSerializable<IActionSerializationContext>>())
                action.CleanUp();
        }

        private IEnumerable<ScreenItem> Walk(HashSet<ScreenItem> visited)
        {
            // HashSet.Add returns false for an item already visited, which ends this branch and
            // keeps a cycle in the tree from recursing forever.
            if (!visited.Add(this))
                yield break;

            yield return this;
            // ToArray snapshots the children, so a hook that changes Children while the lazy walk
            // is running does not break the enumeration.
            foreach (var child in Children.OfType<ScreenItem>().ToArray())
            foreach (var item in child.Walk(visited))
                yield return item;
        }

        #endregion
    }
}
