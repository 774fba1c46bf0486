using System;
using System.ComponentModel.DataAnnotations;
using SolveLix.Database.Contracts.Objects;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Database
{
    /// <summary>
    /// Base of the platform editors: wraps a settings model of the platform type T.
    /// </summary>
    public abstract class DatabaseItemViewModel<TModel, T> : NotifyObject
        where T : TModel
    {
        protected DatabaseItemViewModel(TModel model)
        {
            // A model of another platform fails here rather than on first edit.
            Model = (T)model;
        }

        public TModel Settings => Model;

        protected T Model { get; }

        /// <summary>
        /// Rejects an edited value; the property grid shows the message.
        /// </summary>
        protected void ThrowsValidationException(string message) => throw new ValidationException(message);
    }

    public abstract class DatabasePlatformSettingsViewModel<T> : DatabaseItemViewModel<IDatabaseConnectionSettings, T>, IDatabasePlatformSettingsViewModel
        where T : IDatabaseConnectionSettings
    {
        protected DatabasePlatformSettingsViewModel(IDatabaseConnectionSettings model) : base(model)
        {
        }
    }

    public abstract class DatabaseFieldViewModel<T> : DatabaseItemViewModel<IDatabaseFieldSettings, T>, IDatabaseFieldViewModel
        where T : IDatabaseFieldSettings
    {
        protected DatabaseFieldViewModel(IDatabaseFieldSettings model) : base(model)
        {
        }

        public abstract DataTypeHandle DataType { get; set; }

        public event EventHandler<DatabaseFieldTypeChangedEventArgs> DataTypeChanged;

        protected void OnDataTypeChanged(DataTypeHandle oldValue, DataTypeHandle newValue, bool isNullableOld, bool isNullableNew)
        {
            OnPropertyChanged(nameof(DataType));
            DataTypeChanged?.Invoke(this, new DatabaseFieldTypeChangedEventArgs(oldValue, newValue, isNullableOld, isNullableNew));
        }
    }
}
