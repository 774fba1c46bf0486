/*
 * Hosts a combo box whose rows are CheckItems: AllCheck first, then one DataCheckItem per element
 * of Items. SelectedItems holds the checked data objects. A toggle reaches CheckData or
 * CheckAllData (AllCheckItem calls the latter), which notify the data object and edit
 * SelectedItems. The collection's CollectionChanged event then runs
 * SelectedItems_CollectionChanged, which resets every row's flag with ForceChangeChecked, rebuilds
 * SelectedViewItems and publishes an array copy to PlainSelectedItems. Assigning
 * PlainSelectedItems from outside goes the other way and replaces SelectedItems with a copy. Any
 * SelectedItems value must implement both IList and INotifyCollectionChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using SolveLix.Common.Collections;
using SolveLix.ViewModels.Controls;

namespace SolveLix.Windows.Controls
{
    public partial class CheckedListComboBox : UserControl, ICheckedListComboBox, INotifyPropertyChanged
    {
        /// <summary>
        /// Read by RefreshViewSelectedItems: when true, a full selection is still listed item by
        /// item instead of as a single SelectedViewItemAll.
        /// </summary>
        public static readonly DependencyProperty AlwaysShowItemsProperty =
            DependencyProperty.Register("AlwaysShowItems", typeof(bool), typeof(CheckedListComboBox),
                new PropertyMetadata(false));

        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(CheckedListComboBox),
                new PropertyMetadata(null));

        public static readonly DependencyProperty ItemTemplateSelectorProperty =
            DependencyProperty.Register("ItemTemplateSelector", typeof(DataTemplateSelector), typeof(CheckedListComboBox),
                new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedItemTemplateProperty =
            DependencyProperty.Register("SelectedItemTemplate", typeof(DataTemplate), typeof(CheckedListComboBox),
                new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedItemTemplateSelectorProperty =
            DependencyProperty.Register("SelectedItemTemplateSelector", typeof(DataTemplateSelector), typeof(CheckedListComboBox),
                new PropertyMetadata(null));

        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register("Items", typeof(IEnumerable), typeof(CheckedListComboBox),
                new PropertyMetadata(null, Items_PropertyChangedCallback));

        public static readonly DependencyProperty PlainSelectedItemsProperty =
            DependencyProperty.Register("PlainSelectedItems", typeof(ICollection), typeof(CheckedListComboBox),
                new PropertyMetadata(null, PlainSelectedItems_PropertyChangedCallback));

        /// <summary>
        /// The coerce callback turns a null assignment into a fresh empty
        /// ObservableCollection&lt;object&gt;.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(IList), typeof(CheckedListComboBox),
                new PropertyMetadata(null, SelectedItems_PropertyChangedCallback, SelectedItems_CoerceValueCallback));

        private List<object> _selectedViewItems;

        public CheckedListComboBox()
        {
            InitializeComponent();

            // AllCheck and CheckItems must exist before SelectedItems is assigned, because that
            // assignment runs SelectedItems_CollectionChanged, which reads both.
            AllCheck = new AllCheckItem(this);
            CheckItems = new ObservableCollection<CheckItem>();
            SelectedViewItems = new List<object>();
            // Goes through SelectedItems_PropertyChangedCallback, so this collection is subscribed
            // to from the start.
            SelectedItems = new ObservableCollection<object>();
        }

        public bool AlwaysShowItems
        {
            get { return (bool)GetValue(AlwaysShowItemsProperty); }
            set { SetValue(AlwaysShowItemsProperty, value); }
        }

        public IList SelectedItems
        {
            get { return (IList)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        public IEnumerable PlainSelectedItems
        {
            get { return (IEnumerable)GetValue(PlainSelectedItemsProperty); }
            set { SetValue(PlainSelectedItemsProperty, value); }
        }

        public IEnumerable Items
        {
            get { return (IEnumerable)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public DataTemplateSelector ItemTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty); }
            set { SetValue(ItemTemplateSelectorProperty, value); }
        }

        public DataTemplate SelectedItemTemplate
        {
            // Falls back to ItemTemplate when no selected-item template is set; the selector
            // property below does the same with ItemTemplateSelector.
            get { return (DataTemplate)GetValue(SelectedItemTemplateProperty) ?? ItemTemplate; }
            set { SetValue(SelectedItemTemplateProperty, value); }
        }

        public DataTemplateSelector SelectedItemTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(SelectedItemTemplateSelectorProperty) ?? ItemTemplateSelector; }
            set { SetValue(SelectedItemTemplateSelectorProperty, value); }
        }

        public DataTemplate RealSelectedItemTemplate
        {
            get { return SelectedItemTemplate ?? ItemTemplate; }
        }

        public DataTemplateSelector RealSelectedItemTemplateSelector
        {
            get { return SelectedItemTemplateSelector ?? ItemTemplateSelector; }
        }

        /// <summary>
        /// Rows shown in the drop-down. Items_PropertyChangedCallback rebuilds them with AllCheck
        /// at index 0, and the count comparison in SelectedItems_CollectionChanged depends on that.
        /// </summary>
        public ObservableCollection<CheckItem> CheckItems { get; private set; }

        /// <summary>
        /// A whole new list is assigned each time because only this setter raises PropertyChanged;
        /// List&lt;object&gt; reports no item changes of its own.
        /// </summary>
        public List<object> SelectedViewItems
        {
            get
            {
                return _selectedViewItems;
            }
            set
            {
                _selectedViewItems = value;

                OnPropertyChanged();
            }
        }

        private AllCheckItem AllCheck { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null) handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private static object SelectedItems_CoerceValueCallback(DependencyObject d, object baseValue)
        {
            return baseValue ?? new ObservableCollection<object>();
        }

        private static void PlainSelectedItems_PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var userControl = (CheckedListComboBox)d;

            var newValue = e.NewValue as ICollection;

            if (newValue == null)
            {
                // The coerce callback turns this null into an empty ObservableCollection<object>,
                // so the control ends up with an empty selection.
                userControl.SelectedItems = null;

                return;
            }

            // SelectedItems_CollectionChanged writes PlainSelectedItems after every selection
            // change. Without this early return, each such write would replace SelectedItems with
            // a new collection and set off another rebind.
            if (userControl.SelectedItems.Cast<object>().EqualsByItems(newValue.Cast<object>()))
                return;

            // This is a copy, so later toggles edit the control's own collection and not the
            // caller's. The assignment rebinds through SelectedItems_PropertyChangedCallback.
            userControl.SelectedItems = new ObservableCollection<object>(newValue.Cast<object>());
        }

        private static void SelectedItems_PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var userControl = (CheckedListComboBox)d;

            // Holds the previous value. Unsubscribing it stops a replaced collection from still
            // driving this control.
            var newList = e.OldValue as INotifyCollectionChanged;
            if (newList != null)
            {
                newList.CollectionChanged -= userControl.SelectedItems_CollectionChanged;
            }

            // By the time this callback runs, the SelectedItems property already returns
            // e.NewValue.
            userControl.BindToComboBox(e.NewValue);
        }

        private static void Items_PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var userControl = (CheckedListComboBox)d;

            var items = e.NewValue as IEnumerable;
            if (items == null)
            {
                // AllCheck is removed as well and comes back only when a non-null Items is
                // assigned.
                userControl.SelectedItems.Clear();
                userControl.CheckItems.Clear();
            }
            else
            {
                // Rows are captured before the Clear below, because clearing SelectedItems raises
                // CollectionChanged and resets every row's IsChecked to false. oldChecked
                // remembers which rows were checked.
                var oldItems = userControl.CheckItems.OfType<DataCheckItem>().ToList();
                var oldChecked = oldItems.Where(i => i.IsChecked).ToList();

                userControl.SelectedItems?.Clear();

                userControl.CheckItems.Clear();
                userControl.CheckItems.Add(userControl.AllCheck);
                foreach (var data in items)
                {
                    // Reuses a row whose Data is the same object (== on object compares
                    // references), so a checked element stays checked. Example: old Items a, b, c
                    // with b checked and new Items b, d gives rows AllCheck, b, new d, and
                    // SelectedItems ends as {b}.
                    var item = oldItems.FirstOrDefault(i => i.Data == data);

                    if (item != null)
                        oldItems.Remove(item);
                    else
                        item = new DataCheckItem(userControl, data);

                    userControl.CheckItems.Add(item);

                    // Each Add raises CollectionChanged, which reapplies flags to the rows added
                    // so far.
                    if (item.IsChecked || oldChecked.Contains(item))
                        userControl.SelectedItems?.Add(data);
                }
            }

            userControl.OnPropertyChanged(nameof(CheckItems));
        }

        private void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (SelectedItems == null)
            {
                AllCheck.ForceChangeChecked(false);

                foreach (var checkItem in CheckItems.OfType<DataCheckItem>())
                {
                    checkItem.ForceChangeChecked(false);
                }
            }
            else
            {
                // AllCheck is checked when the selection count equals the number of data rows,
                // i.e. CheckItems.Count minus AllCheck; for example, 4 rows with 3 selected gives
                // true. Only counts are compared.
                AllCheck.ForceChangeChecked(CheckItems.Count - 1 == SelectedItems.Count);

                foreach (var checkItem in CheckItems.OfType<DataCheckItem>())
                {
                    checkItem.ForceChangeChecked(SelectedItems.Contains(checkItem.Data));
                }

                RefreshViewSelectedItems();

                // Publishes an array copy. The PlainSelectedItems callback compares it with
                // SelectedItems through EqualsByItems before deciding whether to replace
                // SelectedItems.
                PlainSelectedItems = SelectedItems.Cast<object>().ToArray();
            }
        }

        /// <summary>
        /// When every row is checked and AlwaysShowItems is false, the summary is one
        /// SelectedViewItemAll. Otherwise each selected object is wrapped in SelectedViewItemData,
        /// except the last, which gets SelectedViewItemDataLast. Example: selection x, y, z gives
        /// Data(x), Data(y), DataLast(z); an empty selection gives an empty list.
        /// </summary>
        private void RefreshViewSelectedItems()
        {
            var viewSelectedItems = new List<object>();

            if (AllCheck.IsChecked && !AlwaysShowItems)
            {
                viewSelectedItems.Add(new SelectedViewItemAll());
            }
            else if (SelectedItems.Count > 0)
            {
                viewSelectedItems.AddRange(SelectedItems.Cast<object>().Take(SelectedItems.Count - 1).Select(data => new SelectedViewItemData(data)));

                viewSelectedItems.Add(new SelectedViewItemDataLast(SelectedItems.Cast<object>().Last()));
            }

            SelectedViewItems = viewSelectedItems;
        }

        /// <summary>
        /// Data objects that do not implement ICheckedListItem are left alone.
        /// </summary>
        private static void ChangeListItemCheck(object data, bool value)
        {
            var item = data as ICheckedListItem;

            if (item != null)
                item.CheckChanged(value);
        }

        /// <summary>
        /// Each IOrderedCheckedListItem gets its zero-based position in SelectedItems, counting
        /// every element. With a, b, c where only b and c implement it, b gets 1 and c gets 2.
        /// </summary>
        private void RefreshOrderedListItemsOrder()
        {
            var index = 0;
            foreach (var data in SelectedItems)
            {
                var item = data as IOrderedCheckedListItem;

                if (item != null)
                    item.OrderChanged(index);

                index++;
            }
        }

        /// <summary>
        /// Informs the data object, then edits SelectedItems, whose CollectionChanged event resyncs
        /// rows and views. Positions are renumbered afterwards because a removal shifts later
        /// items.
        /// </summary>
        void ICheckedListComboBox.CheckData(object data, bool isChecked)
        {
            ChangeListItemCheck(data, isChecked);
            if (isChecked)
                SelectedItems.Add(data);
            else
                SelectedItems.Remove(data);

            RefreshOrderedListItemsOrder();
        }

        void ICheckedListComboBox.CheckAllData(bool value)
        {
            if (value)
            {
                // Only unchecked rows are added, so nothing already selected is added twice. Each
                // row is flagged and its data notified before its Add raises the resync.
                foreach (var checkItem in CheckItems.OfType<DataCheckItem>().Where(item => !item.IsChecked))
                {
                    checkItem.ForceChangeChecked(true);
                    ChangeListItemCheck(checkItem.Data, true);
                    SelectedItems.Add(checkItem.Data);
                }
            }
            else
            {
                // Rows are unflagged and their data notified one by one; then a single Clear
                // empties the selection.
                foreach (var checkItem in CheckItems.OfType<DataCheckItem>().Where(item => item.IsChecked))
                {
                    checkItem.ForceChangeChecked(false);
                    ChangeListItemCheck(checkItem.Data, false);
                }

                SelectedItems.Clear();
            }

            RefreshOrderedListItemsOrder();
        }

        private void BindToComboBox(object selectedItems)
        {
            // SelectedItems_CollectionChanged reads the SelectedItems property, which already
            // holds the new value, so this first pass syncs rows, SelectedViewItems and
            // PlainSelectedItems to it before subscribing.
            SelectedItems_CollectionChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

            if (selectedItems == null)
                return;

            var newSelectedItems = (selectedItems as IList);
            var newObservable = (selectedItems as INotifyCollectionChanged);
            // ObservableCollection<object>, which the constructor and the coerce callback supply,
            // satisfies both.
            if (newSelectedItems == null || newObservable == null)
                throw new ArgumentOutOfRangeException(nameof(selectedItems), "Value must inherits IList and INotifyCollectionChanged interfaces");

            // Subscribed here and unsubscribed in SelectedItems_PropertyChangedCallback when the
            // value is replaced.
            newObservable.CollectionChanged += SelectedItems_CollectionChanged;
            if (newSelectedItems.Count > 0)
                SelectedItems_CollectionChanged(newSelectedItems, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, newSelectedItems));

        }
    }
}
