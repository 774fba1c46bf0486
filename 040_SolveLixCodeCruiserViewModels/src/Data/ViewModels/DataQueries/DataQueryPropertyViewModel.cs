/*
 * Base class for tree items that stand for the properties of a data query. It returns its single
 * model and properties object under several interfaces by explicit implementation. Sorting changes
 * are not written to Properties but are passed up to the enclosing DataQueryViewModel. The bottom
 * glyph is worked out from security first and then from the sorting direction. The icon marks
 * properties whose data object property is one of the query's key fields.
 */
using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataQueries;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;
using DataQueryProperty = SolveLix.CodeCruiser.Data.DataQueries.DataQueryProperty;
using PathDataQueryProperty = SolveLix.CodeCruiser.Data.DataQueries.PathDataQueryProperty;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries
{
    public abstract class DataQueryPropertyViewModel<T, TViewModel, TProperties>
        : BaseTreeViewModel<T, TProperties>, IDataQueryPropertyViewModel, IEntityFieldViewModel
        where T : DataQueryProperty
        where TViewModel : IDataQueryPropertyViewModel
        where TProperties : DataQueryPropertyProperties<T, TViewModel>, new()
    {
        /// <summary>
        /// Each concrete subclass states whether its property may be sorted;
        /// ComputedDataQueryPropertyViewModel answers false.
        /// </summary>
        public abstract bool AllowSorting();
        protected DataQueryPropertyViewModel(T model, Func<ITreeItemViewModel, bool> visibleChildrenFilter = null)
            : base(model, visibleChildrenFilter)
        {
        }

        /// <summary>
        /// Each explicit implementation returns the same Model or Properties instance, typed as the
        /// member that interface asks for.
        /// </summary>
        ITypedMember ITypedMemberViewModel.Model => Model;

        ITypedMemberModelProperties ITypedMemberViewModel.Properties => Properties;

        DataQueryProperty IDataQueryPropertyViewModel.Model => Model;

        IEntityField IEntityFieldViewModel.Model => Model;

        IDataQueryPropertyProperties IDataQueryPropertyViewModel.Properties => Properties;

        /// <summary>
        /// The getter reads Properties, but the setter only calls ChangeSorting on the parent
        /// query. What is read back afterwards depends on what that method writes.
        /// </summary>
        public SolveLix.Common.Data.Sorting Sorting
        {
            get => Properties.Sorting;
            set => Parent.GetParent<DataQueryViewModel>(true).ChangeSorting(this, value);
        }

        public int SortingOrder
        {
            // The stored order is cast to int; like Sorting, assigning it goes through the parent
            // query and not straight to Properties.
            get => (int)Properties.SortingOrder;
            set => Parent.GetParent<DataQueryViewModel>(true).ChangeSortingOrder(this, value);
        }

        public sealed override void RefreshBottomGlyph()
        {
            // A non-empty security glyph takes precedence, so a property that is both secured and
            // sorted shows only the security glyph.
            string security = SecurityBottomGlyphHelper.GetSecurityGlyph(Model, true);
            if (!string.IsNullOrEmpty(security))
            {
                BottomGlyphIconName = security;
            }
            else
            {
                // With no security glyph, Ascending gives "sort-ascending" and Descending gives
                // "sort-descending"; any other Sorting value clears the glyph.
                switch (Sorting)
                {
                    case SolveLix.Common.Data.Sorting.Ascending:
                        BottomGlyphIconName = /* resource key */ "sort-ascending";
                        break;
                    case SolveLix.Common.Data.Sorting.Descending:
                        BottomGlyphIconName = /* resource key */ "sort-descending";
                        break;
                    default:
                        ClearBottomGlyph();
                        break;
                }
            }
        }

        public override string TypeName => Resources.PropertyTypeName;

        public override string TypePluralName => Resources.PropertyTypePluralName;

        ///<inheritdoc />
        public override void RefreshIcon()
        {
            // The key icon is used only when the query has a Key and at least one
            // PathDataQueryProperty among its fields refers to the same DataObjectProperty as this
            // model.
            var dataQueryViewModel = GetParent<DataQueryViewModel>(false);
            var dataQuery = dataQueryViewModel.Model;
            if (dataQuery.Key != null && dataQuery.Key.Fields.OfType<PathDataQueryProperty>().Any(f => f.DataObjectProperty == (Model as PathDataQueryProperty)?.DataObjectProperty))
            {
                IconName = /* icon key */ "data-object-property-primary-key";
            }
            else
            {
                // Every other case, including a query with a null Key, falls back to the
                // subclass's default icon.
                RestoreDefaultIcon();
            }
        }
    }
}
