/*
 * Wraps one action implementation as a tree item whose children come from the model's Parameters
 * list. The model's result data type is exposed unchanged. Only parameter models are routed to
 * Model.Parameters, and every other type falls to the base container.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations.Parameters;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations
{
    /// <summary>
    /// Action implementation of a service; its children are the implementation's parameters.
    /// </summary>
    public abstract class ActionImplementationViewModel<T, TProperties> : BaseTreeViewModel<T, TProperties>, IActionImplementationViewModel
        where T : ActionImplementation
        where TProperties : ModelProperties<T>, new()
    {
        protected ActionImplementationViewModel(T model) : base(model) {}

        /// <summary>
        /// Read from the model on every access rather than cached, so it follows changes to the
        /// model.
        /// </summary>
        public DataTypeHandle ResultDataType => Model.ResultDataType;

        /// <summary>
        /// The only child view-model type offered, returned as a new array on each read.
        /// </summary>
        public override Type[] SupportedChildren => new[] { typeof(ActionImplementationParameterViewModel) };

        protected override IEnumerable<ITreeItemModel> GetModelChildren() => Model.Parameters;

        public override IAdvList GetChildrenContainer(Type itemModelType)
        {
            // Parameters go through Model.Parameters, which numbers each new one.
            if (typeof(ActionImplementationParameter).IsAssignableFrom(itemModelType)) return Model.Parameters;
            return base.GetChildrenContainer(itemModelType);
        }

        public override string TypeName => Resources.ActionImplementationTypeName;

        public override string TypePluralName => Resources.ActionImplementationTypePluralName;
    }
}
