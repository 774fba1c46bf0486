/*
 * Lazy Designer handling where the data object comes from the overridable DataObject property,
 * which is null unless a derived class overrides it.
 */
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Base.Complex;


namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export
{
	public abstract class SingleDesignerHolder<T> : SingleCodeTransformationBusinessObject<T> where T : class, IVariableHolder
	{
		private Designer _designer;

		public int HelpTag { get; set; }

		public virtual Designer Designer
		{
			get
			{
				// Each read reattaches this holder and the current data object if the designer
				// lacks them.
				ReInitDesignerParent();
				return _designer;
			}
		}

		void ReInitDesignerParent()
		{
			if (_designer == null)
			{
				_designer = new Designer(DataObject, this);
			}
			if (_designer.Parent == null)
			{
				_designer.Parent = this;
			}
			if (_designer.DataObject == null)
			{
				_designer.DataObject = DataObject;
			}
		}

		protected virtual DataObject DataObject
		{
			get { return null; }
		}

		protected bool HasDataObject
		{
			get { return DataObject != null; }
		}
	}
}
