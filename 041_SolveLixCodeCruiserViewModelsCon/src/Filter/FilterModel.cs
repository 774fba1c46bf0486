using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels;

using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Filter
{
    /// <summary>
    /// Implements an <see cref="IFilterModel"/>.
    /// </summary>
    public class FilterModel : NotifyObject, IFilterModel
    {
        /// <summary>
        /// The filter text lives with the owner of these delegates. Changes made there are only
        /// announced through RaiseFilterTextChanged.
        /// </summary>
        private readonly Func<string> _getFilterText;
        private readonly Action<string> _setFilterText;

        private IReadOnlyCollection<ExpressionLink> _leftMembers;
        private IReadOnlyCollection<TypedExpressionLink> _rightOperandRefValues;

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterModel"/> class.
        /// </summary>
        public FilterModel(IDataTypeManager typesManager, Func<string> getFilterText, Action<string> setFilterText)
        {
            TypesManager = typesManager;
            _getFilterText = getFilterText;
            _setFilterText = setFilterText;
            // An empty TypedExpressionLink array is accepted here through the covariance of
            // IReadOnlyCollection, so both members start non-null.
            _leftMembers = Array.Empty<TypedExpressionLink>();
            _rightOperandRefValues = Array.Empty<TypedExpressionLink>();
        }

        /// <summary>
        /// Gets the data types manager.
        /// </summary>
        public IDataTypeManager TypesManager { get; }

        /// <summary>
        /// Gets or sets the filter text.
        /// </summary>
        [Browsable(false)]
        public string FilterText
        {
            get => _getFilterText.Invoke();
            set => _setFilterText.Invoke(value);
        }

        /// <summary>
        /// Gets or sets left members links.
        /// </summary>
        [Browsable(false)]
        public IReadOnlyCollection<ExpressionLink> LeftMembers
        {
            get => _leftMembers;
            set
            {
                // Null is replaced by an empty collection, so LeftMembers is never null.
                _leftMembers = value ?? Array.Empty<TypedExpressionLink>();
                OnPropertyChanged(nameof(LeftMembers));
            }
        }

        /// <summary>
        /// Gets right operand links.
        /// </summary>
        [Browsable(false)]
        public IReadOnlyCollection<TypedExpressionLink> RightOperandLinks
        {
            get => _rightOperandRefValues;
            set
            {
                // Null is replaced by an empty collection, so RightOperandLinks is never null.
                _rightOperandRefValues = value ?? Array.Empty<TypedExpressionLink>();
                OnPropertyChanged(nameof(RightOperandLinks));
            }
        }

        /// <summary>
        /// Raises notification about filter text changed.
        /// </summary>
        public void RaiseFilterTextChanged()
        {
            // Call this when the text changes outside this model, since the setter does not raise
            // the notification itself.
            OnPropertyChanged(nameof(FilterText));
        }
    }
}
