/*
 * Keeps a stack of field snapshots for an IUndoable target to support nested edit levels.
 * BeginEdit pushes a dictionary of the target's undoable field values, UndoEdit pops it and writes
 * the values back, and ApplyEdit pops it and keeps the current values. Fields that hold IUndoable
 * objects are not stored; instead they are told to BeginEdit, CancelEdit or EndEdit in turn, so
 * child objects keep their own snapshots. The undoable fields of each runtime type are found by
 * reflection once and cached in a static dictionary shared under a lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using BusinessFramework.Contracts.Interfaces;

namespace BusinessFramework.Client.Contracts.DataObjects {
    internal class DataObjectStatesHolder {
        private static readonly Dictionary<Type, List<FieldInfo>> UndoableFields = new Dictionary<Type, List<FieldInfo>>();
        private static readonly object UndoableFieldsSyncRoot = new object();

        private readonly bool _multiLevel;
        private readonly IUndoable _target;

        /// <summary>
        /// Set during a walk over the fields; a target reached again through a child field returns
        /// false instead of recursing.
        /// </summary>
        private bool _recursiveCheck;

        private Stack<HybridDictionary> _states;

        public DataObjectStatesHolder(IUndoable target) {
            _target = target ?? throw new ArgumentNullException("target");
        }

        public DataObjectStatesHolder(IUndoable target, bool multiLevel)
            : this(target) {
            this._multiLevel = multiLevel;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public int EditLevel {
            // The level is the stack depth, and it is 0 before the first BeginEdit.
            get { return _states != null ? _states.Count : 0; }
        }

        private bool MultiLevel {
            get { return _multiLevel; }
        }

        public bool BeginEdit() {
            if (_states == null) {
                _states = new Stack<HybridDictionary>();
            }
            // Without multi-level support a second BeginEdit is refused and pushes nothing, so the
            // level stays at 1.
            if (!MultiLevel && EditLevel == 1) {
                return false;
            }

            if (_recursiveCheck) {
                return false;
            }

            _recursiveCheck = true;

            var state = new HybridDictionary();
            _states.Push(state);

            foreach (var fieldInfo in GetUndoableFields()) {
                var value = fieldInfo.GetValue(_target);

                if (typeof(IUndoable).IsAssignableFrom(fieldInfo.FieldType)) {
                    if (value != null) {
                        ((IUndoable) value).BeginEdit();
                    }
                }
                else {
                    // The key includes the declaring type's name, so same-named private fields in
                    // a base and a derived class do not clash; _id declared in
                    // ClassicDataObject<TId, T> is keyed "ClassicDataObject`2!_id".
                    var name = fieldInfo.DeclaringType.Name + "!" + fieldInfo.Name;
                    state.Add(name, value);
                }
            }

            _recursiveCheck = false;

            return true;
        }

        public bool UndoEdit() {
            if (_recursiveCheck) {
                return false;
            }

            _recursiveCheck = true;

            // With no level open nothing is restored, yet true is still returned; false signals
            // only a reentrant call.
            if (EditLevel > 0) {
                var state = _states.Pop();
                foreach (var fieldInfo in GetUndoableFields()) {
                    if (typeof(IUndoable).IsAssignableFrom(fieldInfo.FieldType)) {
                        var value = fieldInfo.GetValue(_target);
                        if (value != null) {
                            ((IUndoable) value).CancelEdit();
                        }
                    }
                    else {
                        var name = fieldInfo.DeclaringType.Name + "!" + fieldInfo.Name;
                        // Every stored field is written back, including BaseObject's _changed, so
                        // the changed flag returns to its value from when the level began.
                        fieldInfo.SetValue(_target, state[name]);
                    }
                }
            }

            _recursiveCheck = false;

            return true;
        }

        public bool ApplyEdit() {
            if (_recursiveCheck) {
                return false;
            }

            _recursiveCheck = true;

            if (EditLevel > 0) {
                // The snapshot is discarded, and field values stay as edited.
                _states.Pop();

                foreach (var fieldInfo in GetUndoableFields()) {
                    if (typeof(IUndoable).IsAssignableFrom(fieldInfo.FieldType)) {
                        var value = fieldInfo.GetValue(_target);
                        if (value != null) {
                            ((IUndoable) value).EndEdit();
                        }
                    }
                }
            }

            _recursiveCheck = false;

            return true;
        }

        private IEnumerable<FieldInfo> GetUndoableFields() {
            var type = _target.GetType();
            List<FieldInfo> undoableFields;
            // The first lookup and the filling of the cache each take the lock, with a
            // recheck so each type is scanned once.
            bool cached;
            lock (UndoableFieldsSyncRoot) {
                cached = UndoableFields.TryGetValue(type, out undoableFields);
            }
            if (!cached) {
                lock (UndoableFieldsSyncRoot) {
                    if (!UndoableFields.TryGetValue(type, out undoableFields)) {
                        undoableFields = new List<FieldInfo>();

                        do {
                            // GetFields on a derived type does not return private fields of its
                            // base types, so each level of the hierarchy is scanned, up to and
                            // including object.
                            var fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                            foreach (var fieldInfo in fields) {
                                // Keeps only fields declared at this level, so inherited public or
                                // protected fields are not added twice.
                                if (fieldInfo.DeclaringType != type) {
                                    continue;
                                }

                                if (!NotUndoableField(fieldInfo)) {
                                    undoableFields.Add(fieldInfo);
                                }
                            }

                            type = type.BaseType;
                        } while (type != null);

                        // The walk moved type up to null, so the cache key is taken again from the
                        // target.
                        UndoableFields.Add(_target.GetType(), undoableFields);
                    }
                }
            }

            return undoableFields;
        }

        private static bool NotUndoableField(FieldInfo field) {
            return field.IsDefined(typeof(NotUndoableAttribute));
        }
    }
}
