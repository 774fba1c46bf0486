/*
 * Builds one FilterComponent from the sequence of entity fields it is given.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IFilterComponentFactory
    {
        FilterComponent Create(IEnumerable<IEntityField> properties);
    }
}
