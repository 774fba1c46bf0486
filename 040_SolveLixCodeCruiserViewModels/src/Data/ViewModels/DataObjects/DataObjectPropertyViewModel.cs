/*
 * Base tree view model for data object properties, wrapping a DataObjectProperty model and a
 * properties object of type TProperties. It meets the typed-member and data-object-property
 * interfaces by re-exposing Model and Properties under their interface types. It also blocks
 * cutting, sets the bottom glyph from the model's security state and takes its type names from the
 * view-model resources.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;
using SolveLix.ViewModels.TreeView;
using PropertyResources = SolveLix.CodeCruiser.ViewModels.Properties.Resources;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries.Dialogs;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.ViewModels.TreeView.Attributes;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.Services.Contracts.Commands;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.DataQueries;
using SolveLix.Common.Resources;
using SolveLix.ViewModels.Services;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects
{
    public abstract class DataObjectPropertyViewModel<T, TViewModel, TProperties> : BaseTreeViewModel<T, TProperties>, IDataObjectPropertyViewModel where T : DataObjectProperty where TViewModel : IDataObjectPropertyViewModel where TProperties : DataObjectPropertyProperties<T, TViewModel>, new()
    {
        protected DataObjectPropertyViewModel(T model) : base(model)
        {
        }

        /// <summary>
        /// Explicit implementations let the generic Model and Properties serve callers that only
        /// know the interfaces, without hiding the strongly typed members inherited from the base.
        /// </summary>
        ITypedMember ITypedMemberViewModel.Model => Model;

        IDataObjectProperty IDataObjectPropertyViewModel.Model => Model;

        ITypedMemberModelProperties ITypedMemberViewModel.Properties => Properties;

        public override bool CanCut => false;

        public override void RefreshBottomGlyph()
        {
            // The glyph is recomputed from the model on each call, so it shows changed security
            // settings only after this refresh runs.
            BottomGlyphIconName = SecurityBottomGlyphHelper.GetSecurityGlyph(Model, true);
        }

        public override string TypeName => PropertyResources.PropertyTypeName;
        public override string TypePluralName => PropertyResources.PropertyTypePluralName;
    }
}
