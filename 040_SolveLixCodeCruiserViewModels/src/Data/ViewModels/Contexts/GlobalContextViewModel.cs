/*
 * Shared base for the client and server global contexts: each context owns a list of
 * GlobalContextProperty children, and its area is built by the injected factory. TViewModel names
 * the concrete subclass, so TProperties can be typed against it.
 */
using System;
using System.Collections.Generic;

using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Contexts
{
    public abstract class GlobalContextViewModel<T, TViewModel, TProperties> : BaseTreeAreaViewModel<T, TProperties>, IGlobalContextViewModel
        where T : GlobalContext
        where TViewModel : GlobalContextViewModel<T, TViewModel, TProperties>
        where TProperties : BaseProperties<T, TViewModel>, new()
    {
        /// <summary>
        /// The area lambda casts its argument to IGlobalContextViewModel, which holds because this
        /// class implements that interface; the second lambda returns false for every input.
        /// </summary>
        protected GlobalContextViewModel(T model, IGlobalContextAreaViewModelFactory areaFactory)
            : base(model, b => areaFactory.Create((IGlobalContextViewModel)b), _ => false) {}

        IGlobalContext IGlobalContextViewModel.Model => Model;
        
        /// <summary>
        /// A new array is built on each read; GlobalContextPropertyViewModel is the only child type
        /// offered.
        /// </summary>
        public override Type[] SupportedChildren => new Type[] {
            typeof( GlobalContextPropertyViewModel),
        };
        
        protected override IEnumerable<ITreeItemModel> GetModelChildren()
        {
            return Model.Properties;
        }

        /// <summary>
        /// Requests for GlobalContextProperty go to the same Model.Properties list that
        /// GetModelChildren returns; any other type falls back to the base lookup.
        /// </summary>
        public override IAdvList GetChildrenContainer(Type itemModelType)
        {
            if (itemModelType == typeof(GlobalContextProperty)) return Model.Properties;
            return base.GetChildrenContainer(itemModelType);
        }

        public override string TypeName => CodeCruiser.ViewModels.Properties.Resources.GlobalContextTypeName;
        public override string TypePluralName => CodeCruiser.ViewModels.Properties.Resources.GlobalContextTypePluralName;
	}
}
