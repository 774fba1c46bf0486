/*
 * Defines the localizer base. Subclasses implement the single-value Localize, and the two sequence
 * overloads apply it lazily over their input. Empty is one shared instance that returns
 * default(TOut) for any input.
 */
using System.Collections.Generic;

namespace BusinessFramework.Contracts.Utils.Localization
{
    /// <summary>
    /// Provail invariant localizer implementation
    /// </summary>
    /// <typeparam name="TIn"> input type </typeparam>
    /// <typeparam name="TOut"> output type </typeparam>
    public abstract class Localizer<TIn, TOut> : ILocalizer<TIn, TOut>
    {
        public static readonly Localizer<TIn, TOut> Empty = new EmptyLocalizer<TIn, TOut>();

        public abstract TOut Localize(TIn value);

        public IEnumerable<TOut> Localize(params TIn[] values)
        {
            // Deferred: nothing is localized until the result is enumerated, and each new
            // enumeration calls Localize again.
            foreach (var value in values)
            {
                yield return Localize(value);
            }
        }

        public IEnumerable<TOut> Localize(IEnumerable<TIn> values)
        {
            foreach (var value in values)
            {
                yield return Localize(value);
            }
        }
    }

    sealed class EmptyLocalizer<TIn, TOut> : Localizer<TIn, TOut>
    {
        public override TOut Localize(TIn value)
        {
            return default(TOut);
        }
    }
}
