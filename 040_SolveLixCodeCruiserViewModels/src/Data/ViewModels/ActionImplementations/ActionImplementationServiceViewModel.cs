/*
 * Wraps a service of action implementations as a tree item whose children are built from the
 * model's Implementations list. Models of the implementation type are routed back into that same
 * list, and any other type is left to the base. The base constructor gets a lambda that builds the
 * service's document area from this view model, and a second lambda that returns false for every
 * item. AddAction creates a child of the implementation view-model type, and GetImplementations
 * reads the current children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations
{
    /// <summary>
    /// Service of action implementations; its implementations are kept out of the visible tree and
    /// edited in the service's document area.
    /// </summary>
    public abstract class ActionImplementationServiceViewModel<T, TImplementation, TImplementationViewModel, TProperties> :
        BaseTreeAreaViewModel<T, TProperties>, IActionImplementationServiceViewModel
        where T : ActionImplementationService<TImplementation>
        where TImplementation : ActionImplementation
        where TImplementationViewModel : IActionImplementationViewModel
        where TProperties : ModelProperties<T>, new()
    {
        /// <summary>
        /// The area factory is not called here; the base receives it as a lambda. The lambda casts
        /// what the base passes to IActionImplementationServiceViewModel, an interface this class
        /// implements.
        /// </summary>
        protected ActionImplementationServiceViewModel(T model, SolveLix.CodeCruiser.ViewModels.IActionImplementationServiceAreaViewModelFactory areaFactory)
            : base(model, b => areaFactory.Create((IActionImplementationServiceViewModel)b), _ => false) {}

        /// <summary>
        /// A new single-element array is built on each read.
        /// </summary>
        public override Type[] SupportedChildren => new[] { typeof(TImplementationViewModel) };

        protected override IEnumerable<ITreeItemModel> GetModelChildren() => Model.Implementations;

        public override IAdvList GetChildrenContainer(Type itemModelType)
        {
            // New implementations go into the service's own list; other types are left to the base.
            if (typeof(TImplementation).IsAssignableFrom(itemModelType)) return Model.Implementations;
            return base.GetChildrenContainer(itemModelType);
        }

        /// <summary>
        /// The new child's model lands in Model.Implementations only through GetChildrenContainer,
        /// so changing that routing changes where added actions go.
        /// </summary>
        public ITreeItemViewModel AddAction() => AddChild<TImplementationViewModel>();

        /// <summary>
        /// Filters Children lazily, so each enumeration sees the children as they are at that
        /// moment.
        /// </summary>
        public IEnumerable<IActionImplementationViewModel> GetImplementations() => Children.OfType<IActionImplementationViewModel>();

        public override string TypeName => Resources.ActionImplementationServiceTypeName;

        public override string TypePluralName => Resources.ActionImplementationServiceTypePluralName;
    }
}
