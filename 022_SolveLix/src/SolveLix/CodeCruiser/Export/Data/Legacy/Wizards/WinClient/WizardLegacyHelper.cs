/*
 * Turns each source Wizard into a WizardLegacy with a single page group. The group is filled in
 * order with the optional welcome page, then every StepWizardPage with its controls, then the
 * optional finish page. The GUI generator then builds each wizard's pages against the data objects
 * before the wizard joins the result list.
 */
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using System.Collections.Generic;
using System.Linq;
using System;

namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient;

public static class WizardLegacyHelper
{
	public static IReadOnlyCollection<WizardLegacy> GetWizardExports(
		IReadOnlyCollection<Wizard> wizards,
		IReadOnlyCollection<DataObject> dataObjects,
		IGUIGenerator generator)
	{
		var exportWizards = new List<WizardLegacy>(wizards.Count);

		foreach (var originWizard in wizards)
		{
			var wizardExport = new WizardLegacy(originWizard.Model,
				originWizard.CodeName)
			{
				OriginWizard = originWizard,
				Parameters = originWizard.Parameters.ToArray()
			};
			var group = new WizardPagesGroupLegacy();

			// The group is added first because every page below is added through Groups[0].
			wizardExport.Groups.Add(group);

			if (originWizard.HasWelcomePage)
			{
				wizardExport.Groups[0].Pages.Add(CreateLegacyPage(wizardExport, originWizard.WelcomePage));
			}
			foreach (var wizardPage in originWizard.GetAllPages().OfType<StepWizardPage>())
			{
				var wizardPageExport = CreateLegacyPage(wizardExport, wizardPage);

				foreach (var propertyControl in wizardPage.Controls)
				{
					// Adds the result of each control's Clone() rather than the source control
					// object.
					wizardPageExport.PropertyControls.Add(propertyControl.Clone());
				}
				wizardExport.Groups[0].Pages.Add(wizardPageExport);
			}
			if (originWizard.HasFinishPage)
			{
				wizardExport.Groups[0].Pages.Add(CreateLegacyPage(wizardExport, originWizard.FinishPage));
			}
			// Called once per wizard, only after all of its pages are in place.
			generator.GenerateWizardPages(wizardExport, dataObjects);
			exportWizards.Add(wizardExport);
		}
		return exportWizards;
	}

	private static WizardPageLegacy CreateLegacyPage(WizardLegacy wizardExport, WizardPage wizardPage)
	{
		// The page type maps onto the two flags; any other type leaves both flags false.
		return new WizardPageLegacy(wizardExport)
		{
			Name = wizardPage.Name,
			DisplayName = wizardPage.DisplayName,
			BannerCaption = wizardPage.BannerTitle,
			BannerDescription = wizardPage.BannerDescription,
			ApplicableCondition = wizardPage.ApplicableCondition,
			IsWelcomePage = wizardPage.PageType == WizardPageType.Welcome,
			IsFinishPage = wizardPage.PageType == WizardPageType.Finish
		};
	}
}
