/*
 * Base for an export object with a parent holder that owns one lazily created Designer.
 * GetDesigner creates it on the first call and reattaches this holder or the data object whenever
 * the designer lacks them.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Base.Complex;
using SolveLix.Data.Contracts;


namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export
{
	public abstract class DesignerHolder<T, T2> : CodeTransformationBusinessObject<T2>
		where T : class, IVariableHolder
		where T2 : class, IVariableHolder
	{
		private Designer _designer;

		public bool HasParent { get { return Parent != null; } }

		public T Parent { get; set; }

		public int HelpTag { get; set; }

		public virtual Designer GetDesigner(ITreeItemTypeDefinition dataObject)
		{
			// A later call with another data object does not replace a DataObject that is already
			// set.
			ReInitDesignerParent(dataObject);
			return _designer;
		}

		void ReInitDesignerParent(ITreeItemTypeDefinition dataObject)
		{
			if (_designer == null)
			{
				_designer = new Designer(dataObject, this);
			}
			if (_designer.Parent == null)
			{
				_designer.Parent = this;
			}
			if (_designer.DataObject == null)
			{
				_designer.DataObject = dataObject;
			}
		}
	}
}
