/*
 * Creates a DataQuery, resolving each needed data object by string key through the supplied
 * callback.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using System;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IDataQueryFactory
    {
        DataQuery Create(Func<string, IDataObject> dataObjectProvider);
    }
}
