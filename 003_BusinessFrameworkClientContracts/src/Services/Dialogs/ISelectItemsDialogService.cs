/*
 * Contract, tagged with the scoped lifetime, for a dialog that picks items from a collection of
 * reference-type items.
 */
using System;
using System.Collections.Generic;
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services.Dialogs;

[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencyScoped)]
public interface ISelectItemsDialogService
{
    /// <summary>
    /// Returns a bool and passes the chosen items out through selectedItems;
    /// filterByStringPredicate is optional and defaults to null.
    /// </summary>
    bool SelectItems<TItem>(
        string title,
        ICollection<TItem> items,
        out ICollection<TItem> selectedItems,
        Func<TItem, string, bool> filterByStringPredicate = null)
        where TItem : class;
}
