/*
 * Keeps the injected control set holder and adds controls to a designer, first replacing each
 * control's Variable with a name NameHelper derives from the variables already in that designer.
 */
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;
using SolveLix.CodeCruiser.Data.Legacy.Controls;

using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export;
using SolveLix.Common;

using System.Linq;

namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient;

public sealed partial class GUIGenerator : IGUIGenerator
{
	private static void AddControl(Designer designer,
		DesignerControl control)
	{
		// This runs before Add, so the list of existing variables does not yet contain the new
		// control's own name.
		control.Variable =
			NameHelper.GenerateUniqueName((from c in designer.Controls
										   select c.Variable).ToList(),
				control.Variable);
		designer.Controls.Add(control);
	}

	public GUIGenerator(IControlSetHolder controlSetHolder)
	{
		ControlSetHolder = controlSetHolder;
	}

	private IControlSetHolder ControlSetHolder { get; set; }
}
