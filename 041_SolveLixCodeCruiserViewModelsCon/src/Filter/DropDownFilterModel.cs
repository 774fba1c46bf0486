using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels;

using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Filter
{
    /// <summary>
    /// Implements an <see cref="IDropDownFilterModel"/>.
    /// </summary>
    public sealed class DropDownFilterModel : NotifyObject, IDropDownFilterModel
    {
        /// <summary>
        /// The filter text is not stored here. Every read and write goes through these delegates to
        /// whoever owns the text.
        /// </summary>
        private readonly Func<string> _getFilterText;
        private readonly Action<string> _setFilterText;
        private readonly Func<IReadOnlyCollection<ExpressionLink>> _leftMembersFunc;
        private readonly Func<IReadOnlyCollection<TypedExpressionLink>> _getRightOperandRefValues;

        /// <summary>
        /// Initializes a new instance of the <see cref="DropDownFilterModel"/> class.
        /// </summary>
        public DropDownFilterModel(IDataTypeManager typesManager, Func<string> getFilterText, Action<string> setFilterText, Func<IReadOnlyCollection<ExpressionLink>> leftMembersFunc, Func<IReadOnlyCollection<TypedExpressionLink>> rightLinksFunc = null)
        {
            TypesManager = typesManager;
            _getFilterText = getFilterText;
            _setFilterText = setFilterText;
            _leftMembersFunc = leftMembersFunc;
            // Without a right-links source, the delegate returns null, and RightOperandLinks maps
            // that to an empty collection.
            _getRightOperandRefValues = rightLinksFunc ?? (() => null);
            // Defaults to true, so the dropdown items are fetched again each time before
            // expanding.
            RefreshBeforeExpand = true;
        }

        /// <summary>
        /// Gets the data types manager.
        /// </summary>
        [Browsable(false)]
        public IDataTypeManager TypesManager { get; }

        /// <summary>
        /// Gets or sets the filter text.
        /// </summary>
        [Browsable(false)]
        public string FilterText
        {
            get { return _getFilterText(); }
            set { _setFilterText(value); }
        }

        /// <summary>
        /// Gets left members links.
        /// </summary>
        [Browsable(false)]
        public IReadOnlyCollection<ExpressionLink> LeftMembers => _leftMembersFunc() ?? Array.Empty<ExpressionLink>();

        /// <summary>
        /// Gets right operand links.
        /// </summary>
        [Browsable(false)]
        public IReadOnlyCollection<TypedExpressionLink> RightOperandLinks => _getRightOperandRefValues() ?? Array.Empty<TypedExpressionLink>();

        /// <summary>
        /// Gets or sets value indicating whether drop down items need to be refreshed.
        /// </summary>
        [Browsable(false)]
        public bool RefreshBeforeExpand { get; set; }
    }
}
