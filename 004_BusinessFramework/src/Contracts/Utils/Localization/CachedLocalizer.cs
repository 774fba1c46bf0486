/*
 * Serves as the base for localizers whose results go through an ObjectCache. The cache is built
 * with the subclass's GetLocalizedItem, and Localize reads from the cache.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace BusinessFramework.Contracts.Utils.Localization
{
    public abstract class CachedLocalizer<TIn, TOut> : Localizer<TIn, TOut>, ICachedLocalizator<TIn, TOut>
    {
        private readonly ObjectCache<TIn, TOut> m_cache;

        protected CachedLocalizer()
        {
            m_cache = new ObjectCache<TIn, TOut>(GetLocalizedItem);
        }

        protected abstract TOut GetLocalizedItem(TIn value);

        public IEnumerable<TOut> CachedLocalizedItems
        {
            [DebuggerStepThrough]
            get { return m_cache; }
        }

        public int CachedLocalizedItemsCount
        {
            [DebuggerStepThrough]
            get { return m_cache.Count; }
        }

        /// <summary>
        /// Sealed so that subclasses customise only GetLocalizedItem, and every lookup goes through
        /// m_cache.
        /// </summary>
        public sealed override TOut Localize(TIn value)
        {
            return m_cache.GetValue(value);
        }

        public void ClearCache()
        {
            m_cache.Clear();
        }
    }
}
