/*
 * Presents a Solution model as a tree node whose only supported child view model is
 * ModuleViewModel, with folders turned off and the node left out of full names. Child models are
 * read from the solution's Module property alone. A request for a Module container gets a new
 * empty list that is not tied to the model. Other container types are handled by the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.ViewModels.Data.Properties;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts;
using SolveLix.Services.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels
{
    [AddNew(typeof(Resources), "Solution", NameSuffix = "NewSolution", IconFileName = "solution")]
    public class SolutionViewModel : BaseTreeAreaViewModel<Solution, SolutionProperties>
    {
        public SolutionViewModel(Solution model) : base(model)
        {
        }
   


        public override string DefaultIconName => "solution";

        public override Type[] SupportedChildren => new[] { typeof(ModuleViewModel) };

        public override bool SupportFolders => false;

        /// <summary>
        /// Adding is allowed only while the node has no children, so a solution holds at most one
        /// module through this path.
        /// </summary>
        public override bool CanAddChild => Children.Count < 1;

        public override bool CanRemove => Children.Count > 1;

        public override bool IncludeToFullName => false;

        protected override IEnumerable<ITreeItemModel> GetModelChildren() => Model.Module.Yield();

        public override IAdvList GetChildrenContainer(Type itemModelType)
        {
            // A fresh, empty list is built on each call, so anything added to it does not reach
            // Model.Module through this method.
            if (itemModelType == typeof(Module)) return new AdvList<Module>(new List<Module>());
            
            return base.GetChildrenContainer(itemModelType);
        }

        public override string TypeName => Resources.SolutionTypeName;

        public override string TypePluralName => Resources.SolutionTypePluralName;
    }
}
