/*
 * Collection owned by a parent object that keeps each item's Parent in step with membership. Items
 * implementing INotifyParentHolderBusinessObject<TParent> get the owner when inserted or set at an
 * index, and get null when removed or cleared. Other items are stored as they are. Assigning the
 * private Parent pushes the new owner to every current item.
 */
using System.Linq;
using SolveLix.Common.Collections;

namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Collections
{
	[System.Serializable]
	public class AdvancedParentObservableCollection<T, TParent> : AdvancedObservableCollection<T>
		where T : class
		where TParent : class
	{
		private TParent _parent;

		public AdvancedParentObservableCollection(TParent parent)
		{
			Parent = parent;
		}

		private TParent Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent = value;
				foreach (var notifyParentHolderBusinessObject in this.Items.OfType<INotifyParentHolderBusinessObject<TParent>>())
				{
					notifyParentHolderBusinessObject.Parent = value;
				}
			}
		}

		protected override void SetItem(int index, T item)
		{
			base.SetItem(index, item);
			var itemWithParent = item as INotifyParentHolderBusinessObject<TParent>;
			if (itemWithParent != null)
			{
				itemWithParent.Parent = Parent;
			}
		}

		protected override void RemoveItem(int index)
		{
			// The parent is cleared only for an index HasIndex accepts; the base removal runs
			// either way.
			if (HasIndex(index))
			{
				var itemWithParent = Items[index] as INotifyParentHolderBusinessObject<TParent>;
				if (itemWithParent != null)
				{
					itemWithParent.Parent = null;
				}
			}
			base.RemoveItem(index);
		}

		protected override void ClearItems()
		{
			// Parents are detached before the base call because the items are gone afterwards.
			foreach (var notifyParentHolderBusinessObject in Items.OfType<INotifyParentHolderBusinessObject<TParent>>())
			{
				notifyParentHolderBusinessObject.Parent = null;
			}
			base.ClearItems();
		}

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			var itemWithParent = item as INotifyParentHolderBusinessObject<TParent>;
			if (itemWithParent != null)
			{
				itemWithParent.Parent = Parent;
			}
		}
	}
}
