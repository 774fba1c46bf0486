/*
 * Group node of the exported action tree. It holds already-built child exports, which are single
 * actions or nested groups, and reports its type as Group. Image, class, position, alignment and
 * resource come from the base class.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates.Resources;

namespace SolveLix.CodeCruiser.Export.Data.Actions.GuiSettings
{
    public sealed class GuiWorkActionGroupExport : GuiWorkActionItemExport
    {
        public GuiWorkActionGroupExport(IReadOnlyCollection<GuiWorkActionItemExport> items, string image, string className, ActionPosition position, ActionToolbarAlligement toolbarAlligement, ResourceLink resourceLink)
            : base(image, className, position, toolbarAlligement, resourceLink)
        {
            Items = items;
        }

        public override WorkActionItemType Type => WorkActionItemType.Group;

        /// <summary>
        /// Set only by the constructor; the factory never passes an empty collection.
        /// </summary>
        public IReadOnlyCollection<GuiWorkActionItemExport> Items { get; private set; }
    }
}
