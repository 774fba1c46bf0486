/*
 * Keeps a two-way map between constants and resolved values in two dictionaries that Add fills
 * together, so either side can be looked up. Lookup failures are wrapped in ApplicationException.
 * Combine chains two resolvers that share the same constants into a map from this resolver's
 * values to the other's.
 */
using System;
using System.Collections.Generic;
using BusinessFramework.Client.Contracts.DataObjects.Interfaces;

namespace BusinessFramework.Client.Contracts.DataObjects {
    internal sealed class ConstantResolver<T, TResolveValue> : IConstantResolver<T, TResolveValue> {
        private readonly Dictionary<T, TResolveValue> _constantResolver;

        private readonly Dictionary<TResolveValue, T> _resolveValueResolver;

        public ConstantResolver() {
            _constantResolver = new Dictionary<T, TResolveValue>();
            _resolveValueResolver = new Dictionary<TResolveValue, T>();
        }

        public void Add(T constant, TResolveValue value) {
            // Dictionary.Add throws on a duplicate constant or value, so both sides must be
            // unique.
            _constantResolver.Add(constant, value);
            _resolveValueResolver.Add(value, constant);
        }

        public T Resolve(TResolveValue value) {
            try {
                return _resolveValueResolver[value];
            }
            catch (Exception ex) {
                throw new ApplicationException("Resolve value to const failed", ex);
            }
        }

        public TResolveValue Resolve(T constant) {
            try {
                return _constantResolver[constant];
            }
            catch (Exception ex) {
                throw new ApplicationException("Resolve property group name failed", ex);
            }
        }

        public ConstantResolver<TResolveValue, TResolveValue2> Combine<TResolveValue2>(ConstantResolver<T, TResolveValue2> resolver) {
            if (resolver == null) {
                throw new ArgumentNullException(nameof(resolver));
            }

            // Equal counts are required, and a constant missing from the other resolver still
            // fails inside Resolve.
            if (_constantResolver.Count != resolver._constantResolver.Count) {
                throw new ArgumentException("Resolvers must have same count of items", nameof(resolver));
            }

            var newConstantResolver = new ConstantResolver<TResolveValue, TResolveValue2>();
            foreach (var resolveValuePair in _constantResolver) {
                // For example, this resolver maps A to 1 and the other maps A to "x", so the
                // result maps 1 to "x".
                newConstantResolver.Add(resolveValuePair.Value, resolver.Resolve(resolveValuePair.Key));
            }

            return newConstantResolver;
        }
    }
}
