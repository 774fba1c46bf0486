/*
 * A localizer that also caches its results, which can be listed, counted and cleared.
 */
using System.Collections.Generic;

namespace BusinessFramework.Contracts.Utils.Localization;

public interface ICachedLocalizator<in TIn, out TOut>: ILocalizer<TIn, TOut>
{
	IEnumerable<TOut> CachedLocalizedItems { get; }
	int CachedLocalizedItemsCount { get; }


	void ClearCache();
}
