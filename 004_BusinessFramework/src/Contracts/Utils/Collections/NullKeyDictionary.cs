/*
 * Wraps a non-generic IDictionary and adds room for one entry under a null key. That entry is kept
 * in its own fields and never passed to the wrapped dictionary. Count, Contains, the indexer, Keys
 * and enumeration combine this optional entry with the wrapped entries, listing the null-key entry
 * first. Subclasses reach both parts through the protected members and may override Add, Clear and
 * GetEnumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace BusinessFramework.Contracts.Utils.Collections
{
    public abstract class NullKeyDictionary<TValue> : IReadOnlyCollection<TValue>
    {
        private readonly IDictionary _dictionary;
        private TValue _nullValue;
        private bool _hasNullKeyValue;

        protected NullKeyDictionary(IDictionary dictionary)
        {
            _dictionary = dictionary;
        }

        public int Count
        {
            // Example: three wrapped entries plus a null-key value give 4.
            get { return _dictionary.Count + (HasNullKeyValue ? 1 : 0); }
        }

        public IEnumerable<object> Keys
        {
            get
            {
                if (HasNullKeyValue)
                {
                    yield return null;
                }
                foreach (DictionaryEntry item in _dictionary)
                {
                    yield return item.Key;
                }
            }
        }

        protected IDictionary Dictionary
        {
            [DebuggerStepThrough]
            get { return _dictionary; }
        }

        protected bool HasNullKeyValue
        {
            [DebuggerStepThrough]
            get { return _hasNullKeyValue; }
            [DebuggerStepThrough]
            private set
            {
                _hasNullKeyValue = value;
                // Clearing the flag also resets the stored value to default, so no old value
                // lingers.
                if (!value)
                {
                    _nullValue = default(TValue);
                }
            }
        }

        protected TValue NullKeyValue
        {
            [DebuggerStepThrough]
            get { return _nullValue; }
            [DebuggerStepThrough]
            private set
            {
                _nullValue = value;
                // Setting the value always marks the null key as present, even when the value is
                // default.
                HasNullKeyValue = true;
            }
        }

        public bool Contains(object key)
        {
            if (key == null)
            {
                return HasNullKeyValue;
            }
            return _dictionary.Contains(key);
        }

        public TValue this[object key]
        {
            get
            {
                if (key == null)
                {
                    if (!HasNullKeyValue)
                    {
                        throw new KeyNotFoundException();
                    }
                    return NullKeyValue;
                }
                // Non-null keys go to the wrapped dictionary, and its result is cast to TValue.
                return (TValue)_dictionary[key];
            }
        }

        public virtual void Add(object key, TValue value)
        {
            if (key == null)
            {
                // A second add under the null key throws ArgumentException instead of replacing
                // the value.
                if (HasNullKeyValue)
                {
                    throw new ArgumentException("Value with null key already exists", "key");
                }
                NullKeyValue = value;
            }
            else
            {
                _dictionary.Add(key, value);
            }
        }

        public virtual void Clear()
        {
            // Going through the property setter also drops the stored null-key value.
            HasNullKeyValue = false;
            _dictionary.Clear();
        }

        public virtual IEnumerator<TValue> GetEnumerator()
        {
            if (HasNullKeyValue)
            {
                // The null-key value comes first, matching the order of Keys.
                yield return NullKeyValue;
            }
            foreach (DictionaryEntry item in _dictionary)
            {
                yield return (TValue)item.Value;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
