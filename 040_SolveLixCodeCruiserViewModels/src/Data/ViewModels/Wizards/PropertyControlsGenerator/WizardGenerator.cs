/*
 * Fills a wizard with step pages, each holding controls generated for the properties of the
 * wizard's model. GenerateWizardPages first removes items of type None and finish pages. It then
 * walks the model's property members and skips those the settings exclude or that have no control
 * template. The remaining controls are stacked down a page, and a new numbered page opens whenever
 * the next control would pass the page height. Page numbers come from counting the step pages
 * already in the wizard, so pages left from earlier runs push new numbers up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Legacy;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.Data.Legacy.Properties;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Data;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PropertyControlsGenerator
{
	public sealed class WizardGenerator : IWizardGenerator
	{
		#region Constructors

		public WizardGenerator(ISettingsService settingsService, IControlPropertiesService controlPropertiesService, IControlSetHolder controlSetHolder) : this(settingsService, controlPropertiesService, controlSetHolder, null)
		{
		}

		private WizardGenerator(ISettingsService settingsService, IControlPropertiesService controlPropertiesService, IControlSetHolder controlSetHolder, IFormStyleSettings formStyleSettings)
		{
			SettingsService = settingsService;
			ControlPropertiesService = controlPropertiesService;
			ControlSetHolder = controlSetHolder;
			// The public constructor always passes null here, so the default wizard page settings
			// supply the page height and row spacing.
			FormStyleSettings = formStyleSettings ?? global::SolveLix.CodeCruiser.Data.Legacy.FormStyleSettings.DefaultWizardPageSettings;
		}

		#endregion Constructors

		#region Properties

		#region SettingsService

		private ISettingsService SettingsService { get; set; }
		#endregion SettingsService

		#region ControlSetService

		private IControlPropertiesService ControlPropertiesService { get; set; }
		#endregion ControlSetService

		#region ControlSetHolder

		private IControlSetHolder ControlSetHolder { get; set; }
		#endregion ControlSetHolder

		#region FormStyleSettings

		private IFormStyleSettings FormStyleSettings { get; set; }
		#endregion FormStyleSettings

		#endregion Properties

		#region Methods

		public void GenerateWizardPages(Wizard wizard, IDataTypeManager typesManager)
		{
			GenerateWizardPages(wizard, PropertyControlGenerationSettings.Default, typesManager);
		}

		public void GenerateWizardPages(Wizard wizard, PropertyControlGenerationSettings wizardSettings, IDataTypeManager typesManager)
		{
			ITreeItemTypeDefinition model = wizard.Model;

			// The matching items are copied to an array before removal, so the list is not changed
			// while it is being enumerated.
			foreach (IWizardItem item in wizard.Items.Where(item => item.Type == WizardItemType.None || item.Type == WizardItemType.Page && ((WizardPage)item).PageType == WizardPageType.Finish).ToArray()) wizard.Items.Remove(item);

			{
				int offsetY = 0;
				// A page is created before the loop, so each run adds at least one step page even
				// when no property yields a control.
				StepWizardPage page = NewPage(wizard.Items);
				foreach (IUniqueTypedMember property in model.PropertyMembers)
				{
					// Members the settings ask to skip get no control: identity columns, and the
					// fields that hold the parent's id in a relation where the model is the child.
					if (wizardSettings.IgnoreIdentity && property is IPlainDataObjectPropertyDatabaseMapped { DatabaseMapping.Identity: true }) continue;
					if (wizardSettings.IgnoreParentIdProperty && model is IDataObject dataObject && dataObject.Relations.Any(r => r.ChildEntity == dataObject && r.Fields.Any(f => f.ChildField == property))) continue;

					IControlTemplate template = ControlSetHolder.ControlSet.GetControlTemplate(property, typesManager);
					if (template == null) continue;

					// For example, with a page height of 300, a row offset of 10 and controls 100
					// high, offsets go 0, 110, 220. The fourth control would need 220 + 100 > 300,
					// so it starts a new page at offset 0.
					if (offsetY + template.GetDefaultHeight() > FormStyleSettings.WIZARD_PAGE_HEIGHT)
					{
						offsetY = 0;
						page = NewPage(wizard.Items);
					}
					// The row spacing is added after every control, including the last one on a
					// page.
					offsetY += template.GetDefaultHeight() + FormStyleSettings.ROW_BETWEEN_OFFSET;

					page.Controls.Add(template.CreatePropertyControl(new BindingMember(property), ControlPropertiesService));
				}
			}
		}

		public StepWizardPage NewPage(IReadOnlyCollection<string> names)
		{
			// NameHelper picks the number from the given names and the base page name, and the
			// page is then built from that number.
			return NewPage(NameHelper.SearchUniqueIndex(names, AppResources.WizardPageBaseName));
		}

		public StepWizardPage NewPage(int uniqueNumber)
		{
			// The name joins the base name and number directly, while the display name puts a
			// space between them.
			string name = string.Format("{0}{1}", AppResources.WizardPageBaseName, uniqueNumber);
			string displayName = string.Format("{0} {1}", AppResources.WizardPageBaseName, uniqueNumber);
			return new StepWizardPage
			{
				Name = name,
				DisplayName = displayName,
			};
		}

		private StepWizardPage NewPage(IAdvList<IWizardItem> pages)
		{
			// With two step pages already in the list, the new page gets number 3 and is appended
			// at the end.
			int number = pages.OfType<StepWizardPage>().Count() + 1;

			StepWizardPage page = NewPage(number);

			pages.Add(page);

			return page;
		}

		#endregion Methods
	}
}
