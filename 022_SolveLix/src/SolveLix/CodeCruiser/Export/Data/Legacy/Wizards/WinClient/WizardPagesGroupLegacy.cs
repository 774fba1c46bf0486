/*
 * A page group for legacy wizard export: it only holds a lazily created page list and returns no
 * export configuration, so pages export through their owning wizard's path instead.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Base.Complex;

using System.Collections.Generic;
using System.ComponentModel;

namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient;

public sealed class WizardPagesGroupLegacy : CodeTransformationBusinessObject<WizardPagesGroupLegacy>
{
	[Browsable(false)]
	public List<WizardPageLegacy> Pages
	{
		get
		{
			return _pages ?? (_pages = new List<WizardPageLegacy>());
		}
	}

    [Browsable(false)]
	public override IExportImportConfiguration ExportImportConfiguration
	{
		get { return null; }
	}

	private List<WizardPageLegacy> _pages;
}
