/*
 * Tree node for an enum type whose children are the model's Values list. The node's area comes
 * from the injected factory's CreateEnumArea, and copying the node clones the whole model. Any
 * EnumTypeValue subtype is added to and removed from Values, and every other model type is handled
 * by the base.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Types;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts;
using SolveLix.Database.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types
{
    [AddNew(typeof(Resources), "EnumType", NameSuffix = "NewEnumType", IconFileName = "data-type-enum")]
    public class EnumTypeViewModel : BaseTreeAreaViewModel<EnumType, EnumTypeProperties>
    {
        public EnumTypeViewModel(EnumType model, ITypesAreaViewModelFactory areaFactory)
            : base(model, areaFactory.CreateEnumArea, c => false)
        {
        }

        public override string DefaultIconName => "data-type-enum";
        protected override IEnumerable<ITreeItemModel> GetModelChildren() => Model.Values;

        public override IAdvList GetChildrenContainer(Type itemModelType)
        {
            if (typeof(EnumTypeValue).IsAssignableFrom(itemModelType))
            {
                return Model.Values;
            }
            
            return base.GetChildrenContainer(itemModelType);
        }

        public void RefreshValues()
        {
        }

        public override bool CanCopy => true;
        
        /// <summary>
        /// The parent argument is not used; the copy depends only on this node's model.
        /// </summary>
        public override ITreeItemModel CopyModel(ITreeItemViewModel parent) => Model.Clone();

        public override string TypeName => Resources.EnumTypeName!;

        public override string TypePluralName => Resources.EnumTypePluralName!;
    }
}
