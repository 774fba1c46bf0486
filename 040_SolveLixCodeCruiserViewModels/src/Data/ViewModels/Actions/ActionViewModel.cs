/*
 * Common base of action tree items. It exposes the typed model through the interface as IAction
 * and shares one type name and one plural name across every action kind.
 */
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions
{
    /// <summary>
    /// Tree item of one action of a block region.
    /// </summary>
    public abstract class ActionViewModel<T, TProperties> : BaseTreeViewModel<T, TProperties>, IActionViewModel
        where T : ActionBase
        where TProperties : ModelProperties<T>, new()
    {
        protected ActionViewModel(T model) : base(model) { }

        /// <summary>
        /// An explicit implementation, so the untyped IAction is seen only through the interface,
        /// and the class itself keeps the typed Model.
        /// </summary>
        IAction IActionViewModel.Model => Model;

        public override string TypeName => Resources.ActionTypeName;

        public override string TypePluralName => Resources.ActionTypePluralName;
    }
}
