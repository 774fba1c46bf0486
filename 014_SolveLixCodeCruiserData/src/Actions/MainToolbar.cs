using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.Data;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Actions
{
    /// <summary>
    /// Represents the root <c>Layout</c> node of a screen and its attached toolbar actions.
    /// </summary>
    /// <remarks>
    /// Only local actions and action types listed in <see cref="SupportedActionTypes"/> are accepted by
    /// <see cref="BeforeActionAdd"/>.
    /// </remarks>
    [Serializable]
    public sealed partial class MainToolbar : BaseTreeItemModel, IActionOwner, INamedObject, ICodeObject
    {
        /// <summary>
        /// Wrapper is rebuilt lazily over _actions, so it is not stored when serialized.
        /// </summary>
        [NonSerialized]
        private AdvList<IActionItem> _actionsAdv;
        private List<IActionItem> _actions;

        /// <summary>
        /// Creates a default <c>Layout</c> node with no toolbar actions and serialization name <c>Layout</c>.
        /// </summary>
        public static MainToolbar CreateDefault() => new MainToolbar();

        /// <inheritdoc />
        /// <remarks>
        /// Derived as <see cref="NameNormalization.ToCamelCase"/> of <see cref="Name"/> for the root layout node.
        /// </remarks>
        public string CodeName => NameNormalization.ToCamelCase(Name);

        /// <summary>
        /// true when toolbar has at least one registered action
        /// </summary>
        public bool HasActions => _actions != null && _actions.Count > 0;

        /// <inheritdoc />
        /// <remarks>
        /// Fixed name of the root layout node; excluded from JSON.
        /// </remarks>
        [JsonIgnore]
        public override string Name
        {
            // The name is always "Layout"; the setter ignores values so the resource and method
            // prefixes stay fixed.
            get => "Layout";
            set { /* name is fixed for the root layout node */ }
        }

        /// <summary>
        /// actions
        /// </summary>
        public AdvList<IActionItem> Actions => _actionsAdv ?? (_actionsAdv = new(
            _actions ??= [],
            BeforeActionAdd,
            BeforeActionRemove));

        IAdvList<IActionItem> IActionOwner.Actions => Actions;

        string IActionOwner.GetResourcePrefix() => Name;

        string IActionOwner.GetMethodPrefix() => Name;

        /// <summary>
        /// Null is always rejected. Local actions always pass; every other item must be an
        /// ActionBase whose ActionType is in SupportedActionTypes, otherwise the cast throws.
        /// </summary>
        private bool BeforeActionAdd(IActionItem actionItem)
        {
            if (actionItem == null)
                return false;

            // allow local actions.
            if (actionItem.Type == WorkActionItemType.LocalAction)
                return true;

            // allow only supported actions inside the toolbar.
            var action = (ActionBase)actionItem;
            return SupportedActionTypes.Contains(action.ActionType);
        }

        /// <summary>
        /// Removal is never blocked.
        /// </summary>
        private bool BeforeActionRemove(IActionItem actionItem)
        {
            return true;
        }
    }
}
