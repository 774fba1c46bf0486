using System;
using System.Collections.Generic;
using BusinessFramework.Client.Contracts.Utils.Compare;
using BusinessFramework.Contracts.Interfaces;

namespace BusinessFramework.Client.Contracts.DataObjects
{
    public interface IAbstractDataObject : ITrackable, ICloneable
    {
        /// <summary>
        /// Возвращает, являеться ли обьект новым (не сохраненным)
        /// </summary>
        /// <returns></returns>
        bool IsNew();
        /// <summary>
        /// Reports whether there are unsaved edits; GetChangedProperties lists them.
        /// </summary>
        bool Changed { get; }

        IReadOnlyCollection<PropertyChangeInfo> GetChangedProperties();

        object GetKey();

        /// <summary>
        /// Validates only the named properties, so a full check must pass every property name.
        /// </summary>
        bool IsValid(string[] propertyNames);
    }

    [Serializable]
    public enum DataStatus
    {
        /// <summary>
        /// Пассивное
        /// </summary>
        Inactive,
        /// <summary>
        /// Активная
        /// </summary>
        Active,
        /// <summary>
        /// Закрытое
        /// </summary>
        Closed,
        Unknown
    }

    /// <summary>
    /// Values are fixed (Yes = 1, No = 0) so they map to stored flags; do not reorder.
    /// </summary>
    public enum YesNo
    {
        /// <summary>
        /// Да
        /// </summary>
        Yes = 1,
        /// <summary>
        /// Нет
        /// </summary>
        No = 0
    }

    public enum UpdateStatus
    {
        Deleted,
        Created,
        Updated
    }

    public delegate void ObjectsUpdatedEventHandler(object sender, ObjectsUpdatedEventArgs e);
}
