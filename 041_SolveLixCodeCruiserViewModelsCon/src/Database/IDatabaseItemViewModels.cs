/*
 * Defines the interfaces of the database editors by kind, all of them raising property change
 * notifications, plus the event data sent when a column's type changes. Only the field editor
 * exposes its settings model and a settable data type; the platform, data object, index and
 * relation interfaces add no members of their own. The event data carries both the previous and
 * the new type and nullability, so a handler needs no copy of its own.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using SolveLix.Database.Contracts.Objects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Database
{
    /// <summary>
    /// Editor of a connection; CheckCommand tests the connection the settings describe.
    /// </summary>
    public interface IDatabaseConnectionSettingsViewModel : INotifyPropertyChanged
    {
        ICommand CheckCommand { get; }
    }

    public interface IDatabasePlatformSettingsViewModel : INotifyPropertyChanged
    {
    }

    public interface IDatabaseDataObjectSettingsViewModel : INotifyPropertyChanged
    {
    }

    public interface IDatabaseDataObjectIndexSettingsViewModel : INotifyPropertyChanged
    {
    }

    public interface IDatabaseDataObjectRelationSettingsViewModel : INotifyPropertyChanged
    {
    }

    /// <summary>
    /// Column editor; DataTypeChanged reports every change of the column's data type or nullability.
    /// </summary>
    public interface IDatabaseFieldViewModel : INotifyPropertyChanged
    {
        IDatabaseFieldSettings Settings { get; }

        DataTypeHandle DataType { get; set; }

        event EventHandler<DatabaseFieldTypeChangedEventArgs> DataTypeChanged;
    }

    public sealed class DatabaseFieldTypeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The four values are stored exactly as given and exposed read-only; nothing here checks
        /// that old and new differ.
        /// </summary>
        public DatabaseFieldTypeChangedEventArgs(DataTypeHandle old, DataTypeHandle @new, bool isNullableOld, bool isNullableNew)
        {
            Old = old;
            New = @new;
            IsNullableOld = isNullableOld;
            IsNullableNew = isNullableNew;
        }

        public DataTypeHandle Old { get; }

        public DataTypeHandle New { get; }

        public bool IsNullableOld { get; }

        public bool IsNullableNew { get; }
    }
}
