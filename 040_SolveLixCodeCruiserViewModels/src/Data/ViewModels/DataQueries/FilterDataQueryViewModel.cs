/*
 * Filter editor state for a data query view model. The FilterModel reads and writes the parent's
 * Properties.Filter through the getter and setter delegates given to it, so editing the filter
 * changes the query properties directly. The constructor fills the left operand members from the
 * query model and the right operand links from the module's global contexts.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.ViewModels.Contracts.Filter;
using SolveLix.ViewModels;
using System.ComponentModel;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class FilterDataQueryViewModel : NotifyObject
    {
        #region Constructors

        public FilterDataQueryViewModel(DataQueryViewModel parent)
        {
            Parent = parent;

            // Module must be found before the update calls below, which read its model and its
            // global contexts.
            Module = parent.GetParent<ModuleViewModel>(false);

            FilterModel = new FilterModel(parent.Properties.TypesManager, () => Filter, s => Filter = s);

            UpdateLeftOperandMembers();
            UpdateRightOperandMembers();
        }

        #endregion

        #region Properties

        private string Filter
        {
            get => Parent.Properties.Filter;
            set => Parent.Properties.Filter = value;
        }

        public string CustomFilter
        {
            get => Parent.Properties.CustomFilter;
            set => Parent.Properties.CustomFilter = value;
        }

        /// <summary>
        /// The custom filter is offered only when the module is in advanced mode.
        /// </summary>
        public bool HasCustomFilter => Module.AdvancedMode;


        [Browsable(false)] public DataQueryViewModel Parent { get; set; }
        [Browsable(false)] private ModuleViewModel Module { get; set; }

        public FilterModel FilterModel { get; }

        #endregion

        #region Commands

        #endregion

        #region Methods

        public void UpdateFilter()
        {
            // Raises a change notice on the filter text without changing it, so views re-read the
            // stored text.
            FilterModel.RaiseFilterTextChanged();
        }

        public void UpdateLeftOperandMembers()
        {
            // This method is public, so the left members can be rebuilt later; the right operand
            // links are set only once, in the constructor.
            FilterModel.LeftMembers = Parent.Model.GetFilterLeftMembers(Parent.Properties.TypesManager, Module.Model);
        }

        private void UpdateRightOperandMembers()
        {
            FilterModel.RightOperandLinks = Module.GetGlobalContexts(false)
                .GetContextLinks()
                .ToArray();
        }

        #endregion
    }
}
