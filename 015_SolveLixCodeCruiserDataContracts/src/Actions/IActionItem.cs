/*
 * Contract for an entry in an action tree, adding display name, entry kind, placement flags and
 * toolbar side to the inherited tree, naming and cloning interfaces.
 */
using JetBrains.Annotations;
using SolveLix.Data.Contracts.Serialization;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Screens;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions
{
    public interface IActionItem : ITreeItemModel, ITreeItemKeyHolder, INamedObject, ITraceObject, ISystem,
        IContextCloneable<IActionItem>, IListAsObjectItem
    {
        [UsedImplicitly]
        string DisplayName { get; }

        WorkActionItemType Type { get; }

        ActionPosition Position { [UsedImplicitly]get; }

        ActionToolbarAlligement ToolbarAlligement { get; }

        /// <summary>
        /// The only settable member, linking the entry to its action owner.
        /// </summary>
        IActionOwner BindedOwner { get; set; }
    }
}
