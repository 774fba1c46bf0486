/*
 * Defines tree view-models for user-defined types and their properties. CustomTypeViewModel wraps
 * a CustomType and builds its child nodes from the model's Properties list. It also routes new
 * CustomTypeProperty children into that same list, and its children area comes from the types area
 * factory. CustomTypePropertyViewModel wraps one property and also exposes it as a typed member.
 * Through that member view, CustomTypeViewModel hands its properties to the wizard side via
 * GetBindingMembers.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Types;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView.Attributes;
using SolveLix.ViewModels.TreeView;
using Resources = SolveLix.CodeCruiser.ViewModels.Properties.Resources;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types

{
    [AddNew(typeof(Resources),
            nameof(Resources.CustomTypeValue),
            NameSuffix = nameof(Resources.NewCustomTypeValue),
            IconFileName = "data-type-custom-property")]
    public sealed class CustomTypePropertyViewModel : BaseTreeViewModel<CustomTypeProperty, CustomTypePropertyProperties>, ITypedMemberViewModel
    {
        public CustomTypePropertyViewModel(CustomTypeProperty model)
            : base(model: model)
        {
            
        }

        /// <summary>
        /// These explicit interface members expose the same model and property set through
        /// ITypedMemberViewModel, so wizard code can read a property's type information through the
        /// interface alone.
        /// </summary>
        ITypedMember ITypedMemberViewModel.Model => Model;
        ITypedMemberModelProperties ITypedMemberViewModel.Properties => Properties;

        public override string DefaultIconName => "data-type-custom-property";
        public override string TypeName => Resources.PropertyTypeName;
        public override string TypePluralName => Resources.PropertyTypePluralName;
    }

    [AddNew(typeof(Resources),
            nameof(Resources.CustomType),
            NameSuffix = nameof(Resources.NewCustomType),
            IconFileName = "data-type-custom")]
    public class CustomTypeViewModel :
        BaseTreeAreaViewModel<CustomType, CustomTypeProperties>, IWizardModel
    {
        public CustomTypeViewModel(CustomType model, ITypesAreaViewModelFactory areaFactory) :
            base(model: model, areaFunc: areaFactory.CreateCustomArea, _ => false)
        {
        }
        public override string DefaultIconName => "data-type-custom";

        protected override IEnumerable<ITreeItemModel> GetModelChildren() => Model.Properties;

        /// <summary>
        /// Containers are chosen by model type. CustomTypeProperty or any subclass goes into
        /// Model.Properties, the same list GetModelChildren reads, and every other type falls back
        /// to the base lookup.
        /// </summary>
        public override IAdvList GetChildrenContainer(System.Type itemModelType)
        {
            if(typeof(CustomTypeProperty).IsAssignableFrom(itemModelType))
                return Model.Properties;
            return base.GetChildrenContainer(itemModelType);
        }

        /// <summary>
        /// Children are flattened with Recursive and filtered with OfType, so only
        /// CustomTypePropertyViewModel nodes are offered as binding members, whatever else the tree
        /// holds.
        /// </summary>
        IEnumerable<ITypedMemberViewModel> IWizardModel.GetBindingMembers() => Children.Recursive().OfType<CustomTypePropertyViewModel>();
        public override bool CanCopy => true;
        /// <summary>
        /// Copying produces a clone of the wrapped CustomType, which the CanCopy override above
        /// allows.
        /// </summary>
        public override ITreeItemModel CopyModel(ITreeItemViewModel parent) => Model.Clone();
        public override string TypeName => Resources.CustomTypeTypeName;
        public override string TypePluralName => Resources.CustomTypeTypePluralName;
    }
}
