/*
 * Wraps a ScreenBlockRelation model in a tree view model with ScreenBlockRelationshipProperties,
 * giving it a fixed icon key and singular and plural type names.
 */
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens.Relations;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs.Relations
{
    public class ScreenBlockRelationViewModel : BaseTreeViewModel<ScreenBlockRelation, ScreenBlockRelationshipProperties>
    {
        public ScreenBlockRelationViewModel(ScreenBlockRelation model)
            : base(model)
        { }

        public override string DefaultIconName
        {
            get { return "screen-block-relationship"; }
        }

        /// <summary>
        /// Type names are read from Resources rather than written as literal strings.
        /// </summary>
        public override string TypeName
        {
            get { return Resources.RelationTypeName; }
        }

        public override string TypePluralName
        {
            get { return Resources.RelationTypePluralName; }
        }
    }
}
