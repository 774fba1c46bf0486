using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export;

using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient;

public sealed partial class GUIGenerator
{
	/// <summary>
	/// Lays out the property controls of every editable page on its designer, one per row: the
	/// label (when the template has one) in column 0, the control in column 1.
	/// </summary>
	public void GenerateWizardPages(WizardLegacy wizard, IReadOnlyCollection<DataObject> dataObjects)
	{
		var controlSet = ControlSetHolder.ControlSet;
		foreach (var page in wizard.GetAllPages().Where(p => !p.IsReadOnlyPage))
		{
			var designer = page.GetDesigner();
			var row = 0;
			foreach (var propertyControl in page.PropertyControls)
			{
				var template = propertyControl.GetGUIControl(controlSet.ControlTemplates) ?? controlSet.DefaultControl;
				var control = DesignerControl.BuildControl(designer, null, template, wizard.DataObject, propertyControl, controlSet);
				control.BindingMember = propertyControl.Member;
				control.GridRow = row;
				control.GridColumn = 1;
				if (template.HasLabel && controlSet.LabelControl != null)
				{
					var label = DesignerControl.BuildLabel(designer, controlSet.LabelControl, null, controlSet);
					label.BindingMember = propertyControl.Member;
					label.TextPropertyValue = propertyControl.DisplayName;
					label.GridRow = row;
					control.Label = label;
					AddControl(designer, label);
				}
				AddControl(designer, control);
				row++;
			}
		}
	}
}
