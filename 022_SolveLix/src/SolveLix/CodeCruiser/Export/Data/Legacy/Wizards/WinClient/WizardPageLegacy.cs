/*
 * Represents one legacy wizard page tied to its owning WizardLegacy, which supplies the data
 * object for its designer and the folder for its export file. The display name and banner texts
 * are linked. DisplayName falls back to Name, both banner getters fill an empty banner from
 * DisplayName, and changing DisplayName clears any banner that still matched the old default, so
 * that banner follows the new name.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;

using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export;
using SolveLix.Common;
using SolveLix.Data.Contracts;
using SolveLix.Data.Contracts.Serialization;
using SolveLix.DatatypeSystem.Contracts;

using System;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient;

[UserControlExportImportFormat]

[Obsolete]
public sealed class WizardPageLegacy : DesignerHolder<WizardPagesGroupLegacy, WizardPageLegacy>, IWizardPage, IWizardItem
{
	#region ctor


	public WizardPageLegacy(WizardLegacy wizard)
	{
		Wizard = wizard;
	}


	#endregion

	#region Members


	public Designer GetDesigner()
	{
		return GetDesigner(Wizard.DataObject);
	}


	public WizardLegacy Wizard { get; }


	#endregion

	#region INamedObject Members


	public override string Name
	{
		get => base.Name;
		set
		{
			if (base.Name == value) return;
			base.Name = value;
		}
	}

	private string _nameForGUI;


	public string DisplayName
	{
		get { return _nameForGUI ?? GetDefaultDisplayName(); }
		set
		{
			if (_nameForGUI == value) return;
			// Read through the getter, so an unset display name counts as Name here.
			var previousDisplayName = DisplayName;
			_nameForGUI = value;
			// Example: with Name "Step1", the banner caption first reads as "Step1". Setting
			// DisplayName to "Address" clears it, and the next read gives "Address". A caption set
			// to other text is kept.
			if (BannerCaption == FormatBannerCaption(previousDisplayName))
			{
				BannerCaption = null;
			}
			if (BannerDescription == FormatBannerTitle(previousDisplayName))
			{
				BannerDescription = null;
			}
		}
	}


	private string _description;


	public string Description
	{
		get
		{
			return _description;
		}
		set { _description = value; }
	}


	public string GetDefaultDisplayName()
	{
		return Name;
	}


	private string _bannerTitle = string.Empty;


	public string BannerCaption
	{
		get
		{
			// Returns the stored caption when it has text, or when DisplayName is blank, in which
			// case the result may be null or empty. Otherwise it stores and returns the caption
			// derived from DisplayName.
			if (!string.IsNullOrWhiteSpace(_bannerCaption)
				|| string.IsNullOrWhiteSpace(DisplayName))
			{
				return _bannerCaption;
			}
			_bannerCaption = FormatBannerCaption(DisplayName);
			return _bannerCaption;
		}
		set { _bannerCaption = value; }
	}


	public string BannerDescription
	{
		get
		{
			if (!string.IsNullOrWhiteSpace(_bannerTitle)
				|| string.IsNullOrWhiteSpace(DisplayName))
			{
				return _bannerTitle;
			}
			_bannerTitle = FormatBannerTitle(DisplayName);
			return _bannerTitle;
		}
		set { _bannerTitle = value; }
	}


	public bool IsWelcomePage { get; set; }


	public bool IsFinishPage { get; set; }


	public bool IsReadOnlyPage => IsWelcomePage || IsFinishPage;


	private string _bannerCaption = string.Empty;

	#endregion

	#region IWizardItem Members


	public WizardItemType Type => WizardItemType.Page;


	public string ApplicableCondition { get; set; }


	public bool HasApplicableCondition =>
		!string.IsNullOrEmpty(ApplicableCondition);


	public IWizardItem Clone()
	{
		throw new NotImplementedException();
	}


	private static string FormatBannerTitle(string name)
	{
		return name;
	}


	private static string FormatBannerCaption(string name)
	{
		return name;
	}

	#endregion

	#region CodeTransformationBusinessObject


	public override IExportImportConfiguration ExportImportConfiguration
	{
		get
		{
			// Uses the Path of the owning wizard's configuration, which that wizard builds by
			// appending its CodeName, so every page of one wizard gets the same path.
			return this.ToExportFile(Wizard.ExportImportConfiguration.Path,
				null);
		}
	}


	public List<PropertyControl> PropertyControls
	{
		get
		{
			return _propControls ?? (_propControls = new List<PropertyControl>());
		}
	}


	public void Init(string name)
	{
		// Goes through the DisplayName setter, which also resets banners that still equal the old
		// default.
		DisplayName = name;
	}


	public TreeItemKey TreeKey
	{
		get
		{
			return _treeKey ?? (_treeKey = new TreeItemKey(this));
		}
	}


	private List<PropertyControl> _propControls;


	private TreeItemKey _treeKey;


	public string RelativeTreePath
	{
		get;set;
	}


	public bool HasFolders => false;


	public List<string> Folders => null;


	public bool IsSystem
	{
		get;set;
	}


	public bool IsSystemHidden => false;
	/// <summary>
	/// Derived from Name on each read, so it changes whenever Name does.
	/// </summary>
	public string CodeName => Name.ToPascalCase();


	public string TraceName => Name;

	#endregion
	#region IListAsObjectItem Members


	public string GetItemKey()
	{
		throw new NotSupportedException();
	}


	public void SetItemKey(string key)
	{
		throw new NotSupportedException();
	}

	#endregion
}
