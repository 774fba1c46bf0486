/*
 * Flags that choose which global expression links to fetch, combined by OR (for example,
 * GlobalContexts | Permissions = 5), and a manager that returns plain or typed links for that set.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;

namespace SolveLix.CodeCruiser.Data.Contracts.Solution
{
    [Flags]
    public enum GlobalExpressionLinks
    {
        None = 0,
        GlobalContexts = 1,
        GlobalContextsForClient = 2,
        Permissions = 4
    }

    public interface IGlobalExpressionLinksManager
    {
        IEnumerable<ExpressionLink> GetLinks(GlobalExpressionLinks links);

        IEnumerable<TypedExpressionLink> GetTypedLinks(GlobalExpressionLinks links);
    }
}
