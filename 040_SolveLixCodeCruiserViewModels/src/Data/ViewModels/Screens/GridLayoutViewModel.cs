/*
 * Represents a screen's grid layout as a tree node. It shows only screen item children, is skipped
 * in tree paths, and attaches a grid appearance section to each screen item child.
 */
using SolveLix.Common.Resources;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;
using SolveLix.CodeCruiser.ViewModels.Properties;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.ViewModels;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens
{
    /// <summary>
    /// View model for the GridLayout class.
    /// </summary>
    [AddNew(typeof(Resources), "GridLayout", NameSuffix = "NewGridLayout", IconFileName = "grid-layout")]
    public sealed class GridLayoutViewModel : ScreenItemViewModel<GridLayout, GridLayoutProperties>
    {
        /// <summary>
        /// Caption of the appearance decorator attached to each screen item child.
        /// </summary>
        private static readonly StringResource AttachedGridProperties = new StringResource(typeof(Resources), "AttachedGridProperties");

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="model">Model of the view model.</param>
        public GridLayoutViewModel(GridLayout model) : base(model, m => m is IScreenItemViewModel)
        {
        }


        /// <inheritdoc />
        public override string DefaultIconName => "grid-layout";

        /// <inheritdoc />
        public override bool IsTreePathSkipped => true;

        /// <inheritdoc />
        public override IEnumerable<IPropertiesDecorator> GetAttachedProperties(ITreeItemViewModel viewModel)
        {
            // A view model whose model is not a screen item gets no attached properties.
            if (!(viewModel.Properties.Model is IScreenItem model)) yield break;
            // The appearance is looked up on this layout's model for the given item, so the edited
            // values belong to the layout rather than to the item itself.
            var vm = new GridAppearanceProperties(Properties.Model.GetItemAppearance(model));
            // Exactly one decorator is yielded per screen item, and it carries the layout's
            // current icon.
            yield return new PropertiesDecorator(AttachedGridProperties, IconName, bottomGlyphIconName: null, content: vm);
        }

        #region Type naming

        /// <inheritdoc />
        public override string TypeName => Resources.GridLayoutTypeName;

        /// <inheritdoc />
        public override string TypePluralName => Resources.GridLayoutTypePluralName;


        #endregion

    }
}
