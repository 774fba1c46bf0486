/*
 * Adds edit sessions, change tracking and key-based identity to data objects. BeginEdit lazily
 * creates a DataObjectStatesHolder that snapshots fields per edit level. It also subscribes the
 * object to its own PropertyChanged to record edited property names, and at the outermost level it
 * clones the whole object so GetChangedProperties can compare against it later. CancelEdit
 * restores the snapshot and re-raises notifications, while EndEdit keeps the values; both tear
 * down the holder, the handler and the name set once the level returns to 0. Dirtiness also counts
 * ITrackable fields found by reflection, with a flag that stops cycles between objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using BusinessFramework.Client.Contracts.DataObjects.Interfaces;
using BusinessFramework.Client.Contracts.Utils.Compare;
using BusinessFramework.Contracts.Interfaces;
using Microsoft.Extensions.Logging;

namespace BusinessFramework.Client.Contracts.DataObjects {
    [Serializable]
    public abstract class AbstractDataObject<TKey, T> : BaseObject<TKey>, ITrackableObject, ITrackable, IAbstractDataObject, ICloneable where T : AbstractDataObject<TKey, T> {
        /// <summary>
        /// Fields marked NotUndoable are skipped by the states holder, so the edit machinery itself
        /// is not snapshotted or restored.
        /// </summary>
        [NonSerialized, NotUndoable]
        private DataObjectStatesHolder _statesHolder;

        /// <summary>
        /// Set while this object walks its trackable members; a reentrant call during that walk,
        /// such as from a child that points back here, sees the flag and stops.
        /// </summary>
        [NonSerialized]
        private bool _recursiveCheck;

        [NonSerialized, NotUndoable]
        private T _initialStateClone;

        [NonSerialized, NotUndoable]
        private HashSet<string> _changedProperties;

        public abstract void MarkNew();
        public abstract T Clone();

        protected AbstractDataObject() {
        }

        protected AbstractDataObject(T origin)
            : base(origin) {
        }

        [Browsable(false)]
        public override bool Changed {
            // A clean object still reports changed when a trackable field is dirty; for example,
            // base false with one dirty child collection gives true.
            get { return base.Changed || CheckDirtyMembers(); }
            set { base.Changed = value; }
        }

        private void SaveChangedProperty(string propertyName) {
            // Names are recorded only while editing, and the set makes repeated edits of the same
            // property count once.
            if (IsEditing() && _changedProperties != null && !_changedProperties.Contains(propertyName)) {
                _changedProperties.Add(propertyName);
            }
        }

        private void FireChangedProperties() {
            // A copy is iterated because handlers raised here may set properties, which would add
            // names to the set during enumeration.
            foreach (var changedProperty in _changedProperties.ToList()) {
                FirePropertyChanged(changedProperty);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void BeginEdit() {
            // The parameterless form allows nested edit levels.
            BeginEdit(true);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void BeginEdit(bool reentrant) {
            // Only the first call creates the holder; nested calls reuse it, so the reentrant flag
            // of the first call decides multi-level behaviour.
            if (_statesHolder == null) {
                _statesHolder = new DataObjectStatesHolder(this, reentrant);
                _changedProperties = new HashSet<string>();
                PropertyChanged += OnPropertyChanged;
            }
            // Must run before the holder's BeginEdit: the level still reads 0 only for the
            // outermost call, which is the one that takes the snapshot.
            SaveInitialState();
            _statesHolder.BeginEdit();
        }

        private void SaveInitialState() {
            if (GetEditLevel() == 0) {
                // A subclass can turn the clone off, and GetChangedProperties then returns null.
                if (!LogChangedProprties) {
                    return;
                }

                try {
                    _initialStateClone = Utils.ObjectCloner.Clone(((T)this));
                }
                catch (Exception ex) {
                    // A failed clone is only logged, and the snapshot stays null.
                    GlobalServices.Logger.LogError(ex, "Unable to clone object {Type} \"{Obj}\"", this.GetType(), this);
                }
            }
        }

        protected virtual bool LogChangedProprties => true;

        private void ClearInitialState() {
            if (GetEditLevel() == 0) {
                _initialStateClone = default;
            }
        }

        public IReadOnlyCollection<PropertyChangeInfo> GetChangedProperties() {
            // Returns null when no snapshot exists (not editing, cloning off or failed) or when
            // the comparison throws.
            if (_initialStateClone != null) {
                try {
                    return ObjectPropertyComparer.GetChangedProperties(_initialStateClone, this);
                }
                catch (Exception) { }
            }

            return null;
        }

        object IAbstractDataObject.GetKey() {
            return GetKey();
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
            SaveChangedProperty(e.PropertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void CancelEdit() {
            if (_statesHolder != null) {
                var undone = _statesHolder.UndoEdit();

                // Notifications are raised after the undo, so listeners are told about every
                // property edited in this level and read the restored values.
                FireChangedProperties();

                // Teardown happens only when the undo ran and the outermost level has been popped;
                // nested cancels keep collecting names.
                if (undone && _statesHolder.EditLevel == 0) {
                    _statesHolder = null;
                    PropertyChanged -= OnPropertyChanged;
                    _changedProperties = null;
                }
                // The base clears the validation holder, since the restored values may validate
                // differently.
                base.CancelEdit();

                // Runs after teardown, so with the holder gone the level reads 0 and the snapshot
                // is dropped; inner cancels keep it.
                ClearInitialState();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void EndEdit() {
            if (_statesHolder != null) {
                // No notifications are raised here; the edited values stay as they are.
                if (_statesHolder.ApplyEdit() && _statesHolder.EditLevel == 0) {
                    _statesHolder = null;
                    PropertyChanged -= OnPropertyChanged;
                    _changedProperties = null;
                }

                ClearInitialState();
            }
        }

        public override int GetEditLevel() {
            return _statesHolder?.EditLevel ?? 0;
        }

        public override bool IsEditing() {
            return GetEditLevel() > 0;
        }

        public bool IsDirty() {
            return Changed;
        }

        public void MarkDirty() {
            Changed = true;
        }

        public void MarkOld() {
            // Clears this object's own flag first, then calls MarkOld on each dirty trackable
            // member.
            Changed = false;
            MarkMembersOld();
        }

        public void MarkChanged() {
            Changed = true;
        }

        private bool CheckDirtyMembers() {
            // Breaks cycles: while this object is already walking its members, it reports no dirty
            // members.
            if (_recursiveCheck) {
                return false;
            }

            _recursiveCheck = true;

            try {
                if (GetTrackableMembers().Any(trackable => trackable.IsDirty())) {
                    return true;
                }
            }
            finally {
                // The finally block resets the flag even if a member's IsDirty throws, so later
                // checks do not keep returning false.
                _recursiveCheck = false;
            }

            return false;
        }

        private void MarkMembersOld() {
            if (_recursiveCheck) {
                return;
            }

            _recursiveCheck = true;

            try {
                foreach (var trackable in GetTrackableMembers()) {
                    if (trackable.IsDirty()) {
                        trackable.MarkOld();
                    }
                }
            }
            finally {
                _recursiveCheck = false;
            }
        }

        private IEnumerable<ITrackable> GetTrackableMembers() {
            // Walks from the runtime type up to, but not including, AbstractDataObject<TKey, T>,
            // so the framework fields here and in BaseObject are skipped.
            var currentType = GetType();

            do {
                var fields = currentType.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

                foreach (var fieldInfo in fields) {
                    // GetFields also returns inherited public and protected fields; keeping only
                    // those declared at the current level yields each field once.
                    if (fieldInfo.DeclaringType != currentType)
                        continue;

                    if (typeof(ITrackable).IsAssignableFrom(fieldInfo.FieldType)) {
                        // Null fields and fields that equal this object by its Equals are skipped,
                        // which keeps self-references out.
                        if (fieldInfo.GetValue(this) is ITrackable trackable && !Equals(trackable, this)) {
                            yield return trackable;
                        }
                    }
                }

                currentType = currentType.BaseType;
            } while (currentType != typeof(AbstractDataObject<TKey, T>) && currentType != null);
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(this, obj)) {
                return true;
            }

            var other = obj as T;

            if (other == null) {
                return false;
            }

            if (GetType() != obj.GetType()) {
                return false;
            }

            // Unsaved objects are equal only to themselves by reference; for example, two new
            // instances with unassigned keys are not equal.
            if (IsNew() || other.IsNew()) {
                return false;
            }

            return Equals(GetKey(), other.GetKey());
        }

        public override int GetHashCode() {
            var id = GetKey();

            // A null key hashes to 0.
            if (id == null) {
                return 0;
            }

            return id.GetHashCode();
        }

        object ICloneable.Clone() {
            return Clone();
        }
    }
}
