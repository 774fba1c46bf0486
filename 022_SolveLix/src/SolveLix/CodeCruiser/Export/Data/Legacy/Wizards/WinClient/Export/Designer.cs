/*
 * Holds one wizard page's designer controls for the legacy Windows client export and places the
 * output beside the file it depends on. The export name appends ".Designer" to that file's name.
 * The configuration is derived from the parent's, so Parent must be set before
 * ExportImportConfiguration is read.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Base;
using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Base.Complex;
using SolveLix.Data.Contracts;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export
{
	/// <summary>
	/// The controls laid out on a designer holder (a wizard page); exported as the holder's
	/// "&lt;Name&gt;.Designer.cs" file.
	/// </summary>
	[DependUponExportImportFormat]
	public sealed class Designer : CodeTransformationBusinessObject<Designer>
	{
		public Designer(ITreeItemTypeDefinition dataObject, NotifyBusinessObject parent)
		{
			DataObject = dataObject;
			Parent = parent;
		}

		public ITreeItemTypeDefinition DataObject { get; set; }

		public NotifyBusinessObject Parent { get; set; }

		public List<DesignerControl> Controls { get; } = new List<DesignerControl>();

		/// <summary>
		/// For example, "CustomerPage" becomes "CustomerPage.Designer".
		/// </summary>
		public override string GetExportName(string dependUponExportName) => $"{dependUponExportName}.Designer";

		public override IExportImportConfiguration ExportImportConfiguration =>
			this.ToExportFile(Parent.ExportImportConfiguration);
	}
}
