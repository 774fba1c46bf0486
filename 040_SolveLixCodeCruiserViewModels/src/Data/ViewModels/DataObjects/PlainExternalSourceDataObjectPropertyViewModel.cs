/*
 * A tree view model for one plain property of an external-source data object, holding the property
 * model and a field expression processor. The icon depends on the enclosing data object:
 * RefreshIcon finds the parent ExternalSourceDataObjectViewModel and shows the primary-key icon
 * when that object's key lists this property, otherwise it restores the default icon. The bottom
 * glyph comes from the security helper for the same model. The explicit interface members return
 * the same base Model and Properties under the IPlainDataObjectPropertyViewModel and
 * IEntityFieldViewModel contracts.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
using SolveLix.CodeCruiser.Data.ExternalSourceDataObjects;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common;
using SolveLix.Common.Data;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects
{
	  [AddNew(typeof(Resources), nameof(Resources.ExternalSourceDataObjectProperty), NameSuffix = "New" + nameof(Resources.ExternalSourceDataObjectProperty), IconFileName = "data-object-property-external-source")]
    public class PlainExternalSourceDataObjectPropertyViewModel
        : DataObjectPropertyViewModel<PlainExternalSourceDataObjectProperty, PlainExternalSourceDataObjectPropertyViewModel, PlainExternalSourceDataObjectPropertyProperties>,
          IPlainDataObjectPropertyViewModel,
          IEntityFieldViewModel
    {
        public PlainExternalSourceDataObjectPropertyViewModel(PlainExternalSourceDataObjectProperty model,
                                                              IFieldExpressionProcessor expressionProcessor)
            : base(model)
        {
            this.ExpressionProcessor      = expressionProcessor;
        }

        public IFieldExpressionProcessor ExpressionProcessor { get; }

        /// <summary>
        /// Explicit interface implementations, so code holding only the plain-property contract
        /// reaches the typed base model and properties without a cast.
        /// </summary>
        IPlainDataObjectProperty IPlainDataObjectPropertyViewModel.                                 Model => base.Model;
        IPlainDataObjectPropertyProperties IPlainDataObjectPropertyViewModel.                       Properties => base.Properties;

        public override string DefaultIconName => "data-object-property-external-source";

        public override void RefreshIcon()
        {
            // The property is expected to sit below an ExternalSourceDataObjectViewModel, because
            // the result is dereferenced without a null check.
            var same_entity_vm = GetParent<ExternalSourceDataObjectViewModel>(false);
            var pk             = same_entity_vm.Model.Key;

            // A null key means the data object has no primary key. Otherwise membership in Fields
            // decides, so with a two-field key both properties get the key icon.
            if (pk != null && pk.Fields.Contains(Model))
            {
                IconName = "data-object-property-primary-key";
                return;
            }

            // Restoring the default icon lets a property that has left the key lose the key icon
            // on the next refresh.
            RestoreDefaultIcon();
        }

        public override void RefreshBottomGlyph()
        {
            BottomGlyphIconName = SecurityBottomGlyphHelper.GetSecurityGlyph(Model);
        }

        /// <summary>
        /// The same base model is exposed again through the entity-field contract.
        /// </summary>
        IEntityField                    IEntityFieldViewModel.                               Model => base.Model;
    }
}
