/*
 * Wraps a ComputedDataQueryProperty model as a tree item and keeps the expression processor passed
 * to its constructor. It inherits sorting, bottom-glyph and key-icon handling from
 * DataQueryPropertyViewModel. Copying is allowed and yields a clone of the model, while cutting
 * and sorting are both switched off.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataQueries;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries
{
    /// <summary>
    /// The AddNew attribute takes its display text and name suffix from Resources entries, and uses
    /// the same icon file as DefaultIconName.
    /// </summary>
    [AddNew(typeof(Resources), nameof(Resources.ComputedDataSourceProperty), NameSuffix = nameof(Resources.ComputedDataSourceProperty), IconFileName = "data-source-property-computed")]
    public class ComputedDataQueryPropertyViewModel
        : DataQueryPropertyViewModel<ComputedDataQueryProperty, ComputedDataQueryPropertyViewModel, ComputedDataQueryPropertyProperties>
    {
        ///<inheritdoc />
        public ComputedDataQueryPropertyViewModel(ComputedDataQueryProperty model, IFieldExpressionProcessor expressionProcessor)
            : base(model)
        {
            ExpressionProcessor = expressionProcessor;
        }

        /// <summary>
        /// Stored exactly as passed in; the constructor accepts whatever it is given, including
        /// null.
        /// </summary>
        internal IFieldExpressionProcessor ExpressionProcessor { get; }

        ///<inheritdoc />
        public override bool CanCopy => true;

        ///<inheritdoc />
        public override bool CanCut => false;

        ///<inheritdoc />
        public override ITreeItemModel CopyModel(ITreeItemViewModel parent) => Model.Clone();

        ///<inheritdoc />
        public override string DefaultIconName => /* icon key */ "data-source-property-computed";

        /// <summary>
        /// Fills in the abstract member of the base class; a computed property reports that it
        /// cannot be sorted.
        /// </summary>
        public override bool AllowSorting() => false;
    }
}
