/*
 * Filter state for views: raises property change notifications, holds editable filter text and
 * exposes read-only expression links for left members and right operands.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Filter
{
    public interface IFilterModel : INotifyPropertyChanged
    {
        IDataTypeManager TypesManager { get; }

        string FilterText { get; set; }

        IReadOnlyCollection<ExpressionLink> LeftMembers { get; }

        IReadOnlyCollection<TypedExpressionLink> RightOperandLinks { get; }
    }
}
