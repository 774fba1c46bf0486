/*
 * Base for entries of an action list, holding the title, description, position and toolbar
 * alignment that actions and groups share. The title is kept apart from the tree item's Name:
 * DisplayName falls back to Name, and the serialized "title" carries only a title that differs
 * from it. Subclasses supply Type and Clone, and chain their clone constructors into the protected
 * one here.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.Data;

namespace SolveLix.CodeCruiser.Data.Actions.Base
{
    /// <summary>
    /// Entry of an action list: an action or a group of actions.
    /// </summary>
    [Serializable]
    public abstract class ActionItem : BaseTreeItemModel, IActionItem
    {
        private string _displayName;
        [NonSerialized]
        private IActionOwner _bindedOwner;

        protected ActionItem()
        {
        }

        /// <summary>
        /// Copies the stored fields but not BindedOwner, so a clone starts unbound.
        /// </summary>
        protected ActionItem(ActionItem origin, ICloneContext context) : base(origin)
        {
            _displayName = origin._displayName;
            Description = origin.Description;
            Position = origin.Position;
            ToolbarAlligement = origin.ToolbarAlligement;
        }

        [JsonPropertyName("title")]
        [JsonInclude]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        internal string DisplayNameForSerialization
        {
            get => _displayName;
            set => _displayName = value;
        }

        [JsonIgnore]
        public string DisplayName
        {
            get => string.IsNullOrEmpty(_displayName) ? Name : _displayName;
            // Setting the name itself stores null: with Name "Save", DisplayName = "Save" leaves
            // _displayName null, the getter still returns "Save", and "title" is not written.
            set => _displayName = value == Name ? null : value;
        }

        [JsonPropertyName("description")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [field: OptionalField]
        public string Description { get; set; }

        [JsonIgnore]
        public abstract WorkActionItemType Type { get; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public ActionPosition Position { get; set; }

        [JsonPropertyName("align")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public ActionToolbarAlligement ToolbarAlligement { get; set; }

        [JsonIgnore]
        public IActionOwner BindedOwner
        {
            get => _bindedOwner;
            set => _bindedOwner = value;
        }

        public abstract IActionItem Clone(ICloneContext context);
    }
}
