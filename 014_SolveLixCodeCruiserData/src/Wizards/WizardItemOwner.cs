/*
 * Holds an ordered list of wizard items for a tree node and exposes it through a hooked list
 * wrapper, typed views and JSON plumbing. Items reaches the lazily created backing list through an
 * AdvList built with four overridable hooks, so subclasses can change how additions and removals
 * are accepted and applied. Pages are written to JSON through ItemsForSerialization, which drops
 * welcome and finish pages. The ICustomJsonSerializable calls visit every child first and then run
 * the owner's own overridable hook, so nested groups are prepared, restored and cleaned up
 * recursively.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.Common.Collections;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.Data;
using SolveLix.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Wizards
{
    [System.Serializable]
    public abstract class WizardItemOwner
        : BaseTreeItemModel
            , IWizardItemOwner
            , ICustomJsonSerializable<WizardJsonSerializationContext>
    {
        /// <summary>
        /// Stays null until ItemsColl first touches it; a copy made from an owner that never had
        /// items also keeps it null.
        /// </summary>
        private List<IWizardItem> _items;
        /// <summary>
        /// Excluded from binary serialization, so after such a round trip it is null and the Items
        /// getter rebuilds the wrapper around the restored list.
        /// </summary>
        [System.NonSerialized]
        private AdvList<IWizardItem> _advItems;

        #region Construction

        protected WizardItemOwner()
        {
        }

        /// <summary>
        /// Each item is passed through IWizardItem.Clone, so the copy holds the clone results
        /// rather than the origin's own instances.
        /// </summary>
        protected WizardItemOwner(WizardItemOwner origin)
            : base(origin)
        {
            if (origin._items != null)
            {
                ItemsColl.AddRange(origin._items.Select(i => i.Clone()));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Builds a new list on every read: from [A, Welcome, B, Finish] it returns [A, B], and it
        /// returns an empty list when no items exist. Reading it leaves the owner's items
        /// unchanged.
        /// </summary>
        [JsonPropertyOrder(10)]
        [JsonPropertyName("pages")]
        [ListAsObjectJsonConverter(typeof(IWizardItem))]
        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        [JsonInclude]
        internal List<IWizardItem> ItemsForSerialization
        {
            get { return (_items ?? Enumerable.Empty<IWizardItem>()).Where(p =>!(p is WelcomeWizardPage) && !(p is FinishWizardPage)).ToList(); }
            // Hands the deserialized list to Items.AddRange instead of replacing the backing list,
            // so incoming items pass through the AdvList wrapper.
            set { Items.AddRange(value); }
        }

        private List<IWizardItem> ItemsColl
        {
            get { return _items ?? (_items = new List<IWizardItem>()); }
        }

        [JsonIgnore]
        public AdvList<IWizardItem> Items
        {
            get
            {
                // Built once per instance; the hooks are passed as method groups, so a subclass's
                // overrides are the ones bound.
                return _advItems ?? 
                    (
                        _advItems = new AdvList<IWizardItem>(
                            ItemsColl
                            , BeforeAdd
                            , BeforeRemove
                            , Add
                            , Insert
                        )
                    );
            }
        }

        [JsonIgnore]
        public IEnumerable<WizardPage> Pages
        {
            get
            {
                return Items.OfType<WizardPage>();
            }
        }

        [JsonIgnore]
        public IEnumerable<WizardPagesGroup> Groups
        {
            get
            {
                return Items.OfType<WizardPagesGroup>();
            }
        }

        #endregion
        
        #region Virtual Methods

        /// <summary>
        /// The defaults accept every item and append or insert plainly; subclasses override these
        /// to change what the Items wrapper does.
        /// </summary>
        protected virtual bool BeforeAdd(IWizardItem item)
        {
            return true;
        }

        protected virtual bool BeforeRemove(IWizardItem item)
        {
            return true;
        }

        protected virtual void Add(IWizardItem item, IList<IWizardItem> list)
        {
            list.Add(item);
        }

        protected virtual void Insert(int index, IWizardItem item, IList<IWizardItem> list)
        {
            list.Insert(index, item);
        }

        #endregion
        
        #region ICustomJsonSerializable<WizardJsonSerializationContext>

        void ICustomJsonSerializable<WizardJsonSerializationContext>.BeforeJsonSerialization(WizardJsonSerializationContext context)
        {
            foreach (var serializable in Items.OfType<ICustomJsonSerializable<WizardJsonSerializationContext>>())
            {
                serializable.BeforeJsonSerialization(context);
            }
            BeforeJsonSerializationInternal(context);
        }

        void ICustomJsonSerializable<WizardJsonSerializationContext>.AfterJsonDeserialization(WizardJsonSerializationContext context, JsonSerializerOptions options)
        {
            foreach (var serializable in Items.OfType<ICustomJsonSerializable<WizardJsonSerializationContext>>())
            {
                serializable.AfterJsonDeserialization(context, options);
            }
            AfterJsonDeserializationInternal(context, options);
        }

        void ICustomJsonSerializable<WizardJsonSerializationContext>.CleanUp()
        {
            foreach (var serializable in Items.OfType<ICustomJsonSerializable<WizardJsonSerializationContext>>())
            {
                serializable.CleanUp();
            }
            SerializationCleanUpInternal();
        }

        internal virtual void BeforeJsonSerializationInternal(WizardJsonSerializationContext context)
        {
            
        }
        internal virtual void AfterJsonDeserializationInternal(WizardJsonSerializationContext context, JsonSerializerOptions options)
        {
            
        }
        internal virtual void SerializationCleanUpInternal()
        {
            
        }

        #endregion
    }
}
