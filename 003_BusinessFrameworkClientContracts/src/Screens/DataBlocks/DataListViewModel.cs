using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using BusinessFramework.Client.Contracts.Utils;
using BusinessFramework.Contracts.Interfaces;

namespace BusinessFramework.Client.Contracts.Screens.DataBlocks
{
    /// <summary>
    /// Through ISuspendable, notifications can be held back while many changes are made.
    /// </summary>
    public interface IActiveItemScreenBlockViewModel : IScreenBlockViewModel, ISuspendable
    {
        /// <summary>
        /// Текущий элемент
        /// </summary>
        object ActiveItem { get; }
    }

    public interface IRowStyle
    {
        /// <summary>
        /// Colour as raw bytes; a null value leaves the default background.
        /// </summary>
        byte[] BackgroundColor { get; }
    }

    public interface IMultiItemsScreenBlockViewModel : IActiveItemScreenBlockViewModel
    {
        /// <summary>
        /// Добавлен новый объект ив хранилище
        /// </summary>
        event EventHandler<NewObjectAddedEventArgs> NewObjectAdded;
        /// <summary>
        /// В хранилище был обновлен активный объект
        /// </summary>
        event EventHandler<ObjectUpdatedEventArgs> ActiveObjectUpdated;
        /// <summary>
        /// Удаленны выбранные объекты из условного хранилища данных
        /// </summary>
        event EventHandler<ObjectsRemovedEventArgs> SelectedObjectsRemoved;

        /// <summary>
        /// Модель быстрого фильтра
        /// </summary>
        IQuickFilterViewModel QuickFilter { get; }

        /// <summary>
        /// Извлекает элементы, хранящиеся на экранной форме.
        /// </summary>
        IQueryable Data { get; }

        /// <summary>
        /// Получает список выделенных элементов на экранной форме.
        /// </summary>
        IReadOnlyCollection<object> SelectedItems { get; }

        /// <summary>
        /// Делает элемент активным
        /// </summary>
        /// <param name="activeItem">Активный элемент</param>
        /// <param name="selectedItems">Выбранные элементы</param>
        void Select(object activeItem, IReadOnlyCollection<object> selectedItems = null);

        /// <summary>
        /// Установка сортировки
        /// </summary>
        /// <param name="columns">Коллекция колонок для сортировки</param>
        void SetSorting(params SortingColumn[] columns);

        /// <summary>
        /// Returns null when the row uses the default style.
        /// </summary>
        IRowStyle GetRowStyle(object row);
    }

    public interface IQuickFilterViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// When false, changes to the filter must be published by calling RaiseFilterChanged.
        /// </summary>
        bool AutoRaiseFilterChange { get; set; }

        /// <summary>
        /// Быстрый фильтр
        /// </summary>
        BusinessFramework.Contracts.QuickFilter Value { get; }

        string FilterText { get; set; }
        IReadOnlyCollection<QuickFilterColumn> FilterColumns { get; set; }
        /// <summary>
        /// The selectable columns; FilterColumns is the subset currently searched.
        /// </summary>
        IReadOnlyCollection<QuickFilterColumn> AvaliableColumns { get; set; }

        void RaiseFilterChanged();

    }

    public interface IScreenBlockViewModel : INotifyPropertyChanged
    {
        string Name { get; }
        /// <summary>
        /// Type of the items the block shows, used when working with the untyped Data query.
        /// </summary>
        Type ItemType { get; }
    }
}
