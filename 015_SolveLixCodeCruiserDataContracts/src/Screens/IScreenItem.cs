/*
 * A screen tree node with a ScreenItemType, layout and content flags, and a child list.
 * SupportedChildrenItems is a flags value that names which child kinds the node accepts, and items
 * clone through a context.
 */
using SolveLix.Data.Contracts;
using SolveLix.Data.Contracts.Serialization;
using SolveLix.Common.Collections;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using System;

namespace SolveLix.CodeCruiser.Data.Contracts.Screens
{
    public interface IScreenItem : ITreeItemModel, IActionOwner, ICodeObject, IContextCloneable<IScreenItem>, IListAsObjectItem
    {
        ScreenItemType Type { get; }

        bool IsLayout { get; }

        bool IsContentContainer { get; }
        
        bool IsContent { get; }
        
        ScreenItemType SupportedChildrenItems { get; }

        AdvList<IScreenItem> Children { get; }

    }
}
