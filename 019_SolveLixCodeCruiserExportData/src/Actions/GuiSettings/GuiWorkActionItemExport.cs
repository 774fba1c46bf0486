/*
 * Abstract base for exported action-tree nodes. It carries the display data shared by single
 * actions and groups, while each subclass fixes the Type that tells consumers which kind of node
 * it is.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates.Resources;

namespace SolveLix.CodeCruiser.Export.Data.Actions.GuiSettings
{
    public abstract class GuiWorkActionItemExport
    {
        public abstract WorkActionItemType Type { get; }

        protected GuiWorkActionItemExport(string image, string className, ActionPosition position, ActionToolbarAlligement toolbarAlligement, ResourceLink resourceLink)
        {
            ClassName = className;
            ResourceLink = resourceLink;
            Position = position;
            ToolbarAlligement = toolbarAlligement;
            // A null image is stored as an empty string so consumers need no null check; the other
            // arguments are stored as given.
            Image = image ?? string.Empty;
        }

        public string ClassName { get; private set; }
        /// <summary>
        /// The only property that stays publicly settable after construction.
        /// </summary>
        public ResourceLink ResourceLink { get; set; }
        public string Image { get; private set; }
        public ActionPosition Position { get; private set; }
        public ActionToolbarAlligement ToolbarAlligement { get; private set; }
    }
}
