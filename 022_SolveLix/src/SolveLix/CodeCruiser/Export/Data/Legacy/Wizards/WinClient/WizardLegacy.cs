/*
 * Wraps one wizard for legacy export as a business object: it keeps the source data object, the
 * code name and the origin wizard, and holds page groups whose first group carries the pages.
 * Reading WelcomePage or FinishPage finds the flagged page in that first group, or creates and
 * appends one if none is there. Those getters therefore change Groups[0].Pages and need at least
 * one group to exist.
 */
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Legacy.Properties;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Base.Complex;
using SolveLix.Data.Contracts;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient;

[SimpleManagedCodeExportImportFormat]
[WizardPathAttribute]

[Obsolete]
public sealed class WizardLegacy : CodeTransformationBusinessObject<WizardLegacy>
{

	private List<WizardPagesGroupLegacy> _groups;


	public WizardLegacy(ITreeItemTypeDefinition dataObject, string codeName)
	{
		DataObject = dataObject;
		CodeName = codeName;
		Name = CodeName;
	}


	public ITreeItemTypeDefinition DataObject
	{
		get; private set;
	}


	public string CodeName
	{
		get; set;
	}


	public List<WizardPagesGroupLegacy> Groups
	{
		get
		{
			return _groups ?? (_groups = new List<WizardPagesGroupLegacy>());
		}
	}


	public WizardPresenter Presenter
	{
		get
		{
			// A new presenter is built on each read, so two reads give two different instances.
			return new WizardPresenter(this);
		}
	}


	public WizardPageLegacy WelcomePage
	{
		get
		{
			var w = Groups[0].Pages.FirstOrDefault(p => p.IsWelcomePage);
			if (w == null)
			{
				w = CreateWelcomePage();

				// A welcome page created here is appended, so it ends up after any pages already
				// in the group rather than first.
				Groups[0].Pages.Add(w);
			}
			return w;
		}
	}


	public WizardPageLegacy FinishPage
	{
		get
		{
			var w = Groups[0].Pages.FirstOrDefault(p => p.IsFinishPage);
			if (w != null) return w;
			w = CreateFinishPage();
			Groups[0].Pages.Add(w);
			return w;
		}
	}

	internal WizardPageLegacy CreateFinishPage()
	{
		return new WizardPageLegacy(this)
		{
			Name = "FinishPage",
			DisplayName = AppResources.FinishPage,
			IsFinishPage = true
		};
	}

	internal WizardPageLegacy CreateWelcomePage()
	{
		return new WizardPageLegacy(this)
		{
			Name = "WelcomePage",
			DisplayName = AppResources.WelcomePage,
			IsWelcomePage = true
		};
	}

	[Browsable(false)]
	public override IExportImportConfiguration ExportImportConfiguration
	{
		get
		{
			// Nests the wizard under the base path. For example, base "Export" and CodeName
			// "Order" give "Export\Order". Pages read their path from this configuration.
			var path = (base.ExportImportConfiguration.Path + "\\" + CodeName);
			return this.ToExportFile(path,
				null);
		}
	}


	public WizardParameter[] Parameters { get; set; }


	public Wizard OriginWizard { get; set; }


	/// <summary>
	/// Needs OriginWizard to be set, as WizardLegacyHelper does; with a null OriginWizard this
	/// throws.
	/// </summary>
	public bool HasParameters => OriginWizard.HasParameters;


	public IEnumerable<WizardPageLegacy> GetAllPages()
	{
		return Groups.SelectMany(g => g.Pages);
	}
}
