/*
 * Describes a paged view over an IQueryable of ItemType: MoveToNextPage loads pages of ItemsOnPage
 * items into DisplayedItems. Shown objects can be added, replaced or removed, changes are raised
 * as collection and property events, and updates can be suspended.
 */
using BusinessFramework.Contracts.Interfaces;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace BusinessFramework.Contracts.Utils.Collections;

public interface IPagingQueryableSource: INotifyPropertyChanged, ISuspendable
{
	event EventHandler<NotifyCollectionChangedEventArgs> CollectionChanged;
	bool IsPagingEnabled { get; set; }
	int ItemsOnPage { get; set; }
	bool IsInitialized { get; }
	System.Type ItemType { get; }
	IQueryable Data { get; set; }
	IList DisplayedItems { get; }
	int LastLoadedPage { get; }
	bool OnLatestPage { get; }

	void MoveToNextPage();
    void Clear();
	void AddNewToOutput(object newObject);
	void UpdateObject(object oldObj, object newObj);
	void RemoveObjects(object[] objects);
}
