/*
 * Base for data objects: it holds the changed flag, raises PropertyChanged through a hand-written
 * event and serves validation errors through IDataErrorInfo. Property setters go through
 * SetMember, which skips equal values, assigns, optionally sets Changed, clears the validation
 * holder and notifies listeners. Validation results live in a ThreadSafeObjectHolder built from
 * GetValidationResults, which runs the Enterprise Library validator for the runtime type and drops
 * results for properties that are not visible. IsValid, GetPropertyValidation and GetError read
 * that holder. The edit methods are empty hooks here and are overridden by AbstractDataObject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using BusinessFramework.Client.Contracts.DataObjects.Interfaces;
using BusinessFramework.Contracts;
using BusinessFramework.Contracts.Interfaces;
using BusinessFramework.Contracts.Utils;
using Microsoft.Extensions.Logging;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace BusinessFramework.Client.Contracts.DataObjects {
    [Serializable]
    public abstract class BaseObject<TKey> : IUndoable, INotifyPropertyChanged, IReportingObject, IHasKey<TKey>, IHasKey, IDataErrorInfo {
        /// <summary>
        /// This field is not marked NotUndoable, so the states holder snapshots it and restores it
        /// on cancel.
        /// </summary>
        private bool _changed;

        [NonSerialized, NotUndoable]
        private PropertyChangedEventHandler _propertyChangedEventHandler;

        [NonSerialized, NotUndoable]
        private ThreadSafeObjectHolder<ValidationResults> _validationResults;

        public abstract bool IsNew();
        public abstract TKey GetKey();

        protected BaseObject() {
            CreateValidationResultsHolder();
        }

        protected BaseObject(BaseObject<TKey> origin) {
            CreateValidationResultsHolder();
        }

        public virtual bool Changed {
            [DebuggerStepThrough]
            get { return _changed; }
            // OnChanged runs only when the flag is set to true, and on every such set, even if the
            // flag was already true.
            set {
                _changed = value;
                if (value) {
                    OnChanged();
                }
            }
        }

        protected virtual void OnChanged() {
        }

        public virtual void BeginEdit(bool reentrant) { }

        public virtual void BeginEdit() {
        }

        public virtual void EndEdit() { }

        public virtual void CancelEdit() {
            // A cancel clears the validation holder because field values may have been restored.
            if (_validationResults != null) {
                _validationResults.Clear();
            }
        }

        public virtual bool IsEditing() {
            return false;
        }

        public virtual int GetEditLevel() {
            return 0;
        }

        protected void SetMemberAndMarkChanged(ref string member, string value, [CallerMemberName] string propertyName = null) {
            // Strings are trimmed before comparing, so setting " abc " over "abc" changes nothing
            // and raises no event; null stays null.
            SetMember(ref member, value != null ? value.Trim() : null, true, propertyName);
        }

        protected void SetMemberAndMarkChanged<T>(ref T member, T value, [CallerMemberName] string propertyName = null) {
            SetMember(ref member, value, true, propertyName);
        }

        protected void SetMember<T>(ref T member, T value, [CallerMemberName] string propertyName = null) {
            SetMember(ref member, value, false, propertyName);
        }

        protected void SetMember<T>(ref T member, T value, bool markChanged, [CallerMemberName] string propertyName = null) {
            // The three checks cover null on either side: both null; member non-null, using its
            // own Equals; and member null with a value set, where object.Equals returns false and
            // the assignment goes ahead.
            if (ReferenceEquals(member, null) && ReferenceEquals(value, null)) {
                return;
            }
            if (!ReferenceEquals(member, null) && member.Equals(value)) {
                return;
            }

            if (Equals(member, value)) {
                return;
            }

            // Order matters: the value is stored first, then Changed and its OnChanged hook, then
            // the validation clear, then the notification, so listeners see the new value and a
            // cleared holder.
            member = value;
            if (markChanged) {
                Changed = true;
            }

            if (_validationResults != null) {
                _validationResults.Clear();
            }
            if (_propertyChangedEventHandler == null) {
                return;
            }
            FirePropertyChanged(propertyName);
        }

        protected void FirePropertiesChanged(params string[] properties) {
            if (properties == null) {
                return;
            }
            foreach (var property in properties) {
                FirePropertyChanged(property);
            }
        }

        protected void FirePropertiesChanged<T>(params Expression<Func<T>>[] properties) {
            if (properties == null) {
                return;
            }
            foreach (var property in properties) {
                FirePropertyChanged(property);
            }
        }

        protected void FirePropertyChanged<T>(Expression<Func<T>> property) {
            if (property == null) {
                return;
            }
            FirePropertyChanged(ExpressionHelper.ExtractName(property));
        }

        protected void FirePropertyChanged(string propertyName) {
            if (_propertyChangedEventHandler == null) {
                return;
            }

            var eventArgs = new PropertyChangedEventArgs(propertyName);
            // Handlers are called one by one, so a throwing handler cannot stop the rest; its
            // exception is swallowed.
            var handlers = _propertyChangedEventHandler.GetInvocationList();
            foreach (var handler in handlers.Cast<PropertyChangedEventHandler>()) {
                try {
                    var target = handler.Target as ISynchronizeInvoke;
                    // A target that needs another thread, such as a UI control, is called through
                    // ISynchronizeInvoke.Invoke, which blocks until the call has run; other
                    // targets are called directly.
                    if ((target != null) && target.InvokeRequired) {
                        target.Invoke(handler, new object[] { this, eventArgs });
                    }
                    else {
                        handler(this, eventArgs);
                    }
                }
                catch { }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged {
            // The explicit backing field lets SetMember and FirePropertyChanged test for listeners
            // and walk the invocation list.
            add { _propertyChangedEventHandler += value; }
            remove { _propertyChangedEventHandler -= value; }
        }

        /// <summary>
        /// Intended for subscription to change events of child collections: any change marks this
        /// object changed and clears validation.
        /// </summary>
        protected void OnInternalCollectionChanged(object sender, EventArgs e) {
            Changed = true;
            _validationResults.Clear();
        }

        public override string ToString() {
            // An object with a null key prints "Null Key".
            return GetKey() != null ? GetKey().ToString() : "Null Key";
        }

        object IHasKey.GetKey() {
            return GetKey();
        }

        #region System.ComponentModel.IDataError impl

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context) {
            // Runs after deserialization because the holder field is not serialized and
            // constructors do not run then.
            CreateValidationResultsHolder();
        }

        string IReportingObject.ExtraName {
            [DebuggerStepThrough]
            get { return ToString(); }
        }

        public void Validate() {
            // Clears only when editing or changed; an untouched object keeps its current results.
            if (IsEditing() || Changed) {
                if (_validationResults != null) {
                    _validationResults.Clear();
                }
            }
        }

        public bool IsValid() {
            if (_validationResults == null) {
                return true;
            }
            return _validationResults.Value.IsValid;
        }

        public bool IsValid(params string[] properties) {
            if (_validationResults == null) {
                return true;
            }

            foreach (ValidationResult result in _validationResults.Value) {
                // A result fails the check only if its key is in the list and that property is
                // visible; for example, {"Name"} with an error only on "Age" still returns true.
                if (Array.IndexOf(properties, result.Key) >= 0 && this.IsPropertyVisible(result.Key)) {
                    return false;
                }
            }
            return true;
        }

        public string GetPropertyValidation(string property) {
            if (_validationResults == null) {
                return null;
            }

            var validationResult = _validationResults.Value.FirstOrDefault(r => r.Key == property);

            if (validationResult != null) {
                // An error without text still reads as "Error", so null means the property is
                // valid.
                return string.IsNullOrEmpty(validationResult.Message) ? "Error" : validationResult.Message;
            }

            return null;
        }

        /// <summary>
        /// Each public property that is hidden and writable has a non-null value reset to its
        /// type's default: 0 for float, double, decimal and int, false for bool, and null for
        /// string, nullable and BaseObject-derived types. Other types are left alone. For example,
        /// a hidden int property holding 5 is set to 0 through its setter.
        /// </summary>
        public void CleanUpNotApplicableFields() {
            var properties = GetType().GetProperties();
            foreach (var property in properties) {
                try {
                    if (this.IsPropertyVisible(property)) {
                        continue;
                    }

                    if (!property.CanWrite) {
                        continue;
                    }

                    var value = property.GetValue(this, null);
                    // A null value is already at its default.
                    if (value == null) {
                        continue;
                    }

                    object defaultValue;
                    switch (Type.GetTypeCode(property.PropertyType)) {
                        case TypeCode.Single:
                            defaultValue = 0.0f;
                            break;
                        case TypeCode.Double:
                            defaultValue = 0.0d;
                            break;
                        case TypeCode.Decimal:
                            defaultValue = 0.0m;
                            break;
                        case TypeCode.Int32:
                            defaultValue = 0;
                            break;
                        case TypeCode.Boolean:
                            defaultValue = false;
                            break;
                        case TypeCode.String:
                            defaultValue = null;
                            break;
                        default:
                            if (property.PropertyType.IsGenericType &&
                                property.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>)) {
                                defaultValue = null;
                            }
                            else if (property.PropertyType.IsSubclassOf(typeof(BaseObject<TKey>))) {
                                defaultValue = null;
                            }
                            else {
                                continue;
                            }

                            break;
                    }

                    // Writes only when the value differs, so unchanged properties see no setter
                    // call.
                    if (!Equals(value, defaultValue)) {
                        property.SetValue(this, defaultValue, null);
                    }
                }
                catch (Exception ex) {
                    // A failing property is logged and skipped; the remaining properties are still
                    // cleaned.
                    GlobalServices.Logger.LogWarning(ex, "Error cleaning not applicable property {Type}.{Property}", GetType().Name, property.Name);
                }
            }
        }

        protected virtual bool CheckCondition(object condition) {
            // Subclasses must override this to support conditions; the base rejects every
            // condition.
            throw new NotSupportedException("Not supported condition found");
        }

        private void CreateValidationResultsHolder() {
            // The holder is handed GetValidationResults, and IsValid, GetPropertyValidation and
            // GetError read its Value.
            _validationResults = new ThreadSafeObjectHolder<ValidationResults>(GetValidationResults);
        }

        public virtual bool IsActive() {
            return true;
        }

        private ValidationResults GetValidationResults() {
            var validationResults = new ValidationResults();

            var nonVisibleProperties = new List<string>();
            foreach (var property in GetType().GetProperties()) {
                if (!this.IsPropertyVisible(property)) {
                    nonVisibleProperties.Add(property.Name);
                }
            }

            // The validator is built from the runtime type, so validation attributes on derived
            // classes apply.
            var validator = Microsoft.Practices.EnterpriseLibrary.Validation.ValidationFactory.CreateValidator(GetType());
            foreach (var result in validator.Validate(this)) {
                // Results on hidden properties are dropped, so errors on fields the user cannot
                // see do not count against validity.
                if (!nonVisibleProperties.Contains(result.Key)) {
                    validationResults.AddResult(result);
                }
            }

            return validationResults;
        }

        private string GetError(string propertyName) {
            // An empty string, not null, means no error for IDataErrorInfo consumers.
            if (_validationResults == null || _validationResults.Value.IsValid) {
                return string.Empty;
            }

            var sb = new StringBuilder();
            foreach (ValidationResult result in _validationResults.Value) {
                // A null or empty name collects every message, which is how Error builds its text;
                // two errors on "Name" give both messages joined by a newline.
                if (string.IsNullOrEmpty(propertyName) || result.Key == propertyName) {
                    if (sb.Length > 0) {
                        sb.Append(Environment.NewLine);
                    }

                    sb.Append(result.Message);
                }
            }

            return sb.ToString();
        }

        string IDataErrorInfo.Error {
            get { return GetError(null); }
        }

        string IDataErrorInfo.this[string propertyName] {
            get { return GetError(propertyName); }
        }

        #endregion
    }
}
