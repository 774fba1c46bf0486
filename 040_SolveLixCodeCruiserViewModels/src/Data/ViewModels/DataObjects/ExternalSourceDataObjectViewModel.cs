/*
 * Presents a data object backed by an external source as a tree item, following the same pattern
 * as the ordinary data-object view model with a few differences. Only a fields tab is built,
 * lazily on the first read of Tabs, and navigation properties cannot be created. The icon is
 * always the default external-source icon. Children are still drawn from both properties and
 * relations. Removing a child model unbinds it from the module's wizards that are bound to this
 * object.
 */
#pragma warning disable CS0108
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common.Collections;
using SolveLix.Common.Resources;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;
using SolveLix.ViewModels.TreeView.Tabs;
using ExternalSourceDataObject = SolveLix.CodeCruiser.Data.ExternalSourceDataObjects.ExternalSourceDataObject;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
#pragma warning restore CS0108
#pragma warning disable CS0108

[AddNew(typeof(Resources), "Data", NameSuffix = "NewExternalSourceDataObject", IconFileName = @"data-object-external-source")]
public class ExternalSourceDataObjectViewModel :
    BaseTreeAreaViewModel<ExternalSourceDataObject, ExternalSourceDataObjectProperties>, IDataObjectViewModel, IDataSourceViewModel, IWizardModel
{
    /// <summary>
    /// Replaced on each RefreshContent; the builder inside it runs on the first read of Tabs.
    /// </summary>
    private Lazy<TabsContentViewModel> _tabs;

    public ExternalSourceDataObjectViewModel(ExternalSourceDataObject model, IDataObjectTabViewModelFactory tabsFactory) : base(model, _ => false)
    {
        TabsFactory = tabsFactory;
        RefreshContent();
    }

    private IDataObjectTabViewModelFactory TabsFactory { get; }

    public TabsContentViewModel Tabs => _tabs.Value;

    /// <summary>
    /// Reported as false here, unlike ordinary data objects.
    /// </summary>
    public bool CanCreateNavigationProperties => false;

    private static class TabCaptions
    {
        public static readonly StringResource Fields =
            new StringResource(typeof(Resources), nameof(Resources.Fields));

        public static readonly StringResource Relations =
            new StringResource(typeof(Resources), nameof(Resources.Relations));
    }

    private TabContentViewModel<FieldsDataObjectTabViewModel> FieldsTab { get; set; }

    private TabContentViewModel<RelationsDataObjectTabViewModel> RelationsTab { get; set; }

    IDataObject IDataObjectViewModel.Model => Model;

    public override string DefaultIconName => "data-object-external-source";

    public override bool CanCopy => true;

    public override ITreeItemModel CopyModel(ITreeItemViewModel parent)
    {
        return Model.Clone();
    }

    /// <summary>
    /// Recursive over all descendants; only items implementing IPlainDataObjectPropertyViewModel
    /// become binding members.
    /// </summary>
    IEnumerable<ITypedMemberViewModel> IWizardModel.GetBindingMembers()
    {
        return Children.Recursive().OfType<IPlainDataObjectPropertyViewModel>();
    }

    IDataSource IDataSourceViewModel.Model => Model;

    IEnumerable<IEntityFieldViewModel> IDataSourceViewModel.GetFields()
    {
        return Children.Recursive().OfType<IEntityFieldViewModel>();
    }

    protected override void AfterRemoveChildModel(ITreeItemModel model)
    {
        // Only wizards whose bound model is this external-source object are touched, and cleanup
        // runs before the base handling of the removal.
        foreach (var wizard in GetParent<ModuleViewModel>(false).GetWizards().Where(w => w.Model.Model == Model))
        {
            wizard.RemoveBindingMember(model);
        }

        base.AfterRemoveChildModel(model);
    }
    public void RefreshContent()
    {
        _tabs = new Lazy<TabsContentViewModel>(() =>
        {
            var tabs = new TabsContentViewModel(Area, this);

            // Only the fields tab is added, so RelationsTab stays unset even after Tabs is built.
            FieldsTab = tabs.AddTab<FieldsDataObjectTabViewModel>(
                TabCaptions.Fields.GetLocalization(),
                TabsFactory.CreateFields(this),
                typeof(IDataObjectPropertyViewModel));

            tabs.InitTabs();
            return tabs;
        });
    }

    /// <summary>
    /// No system or cached variants are checked here, so the default icon is always restored.
    /// </summary>
    public override void RefreshIcon()
    {
        RestoreDefaultIcon();
    }

    public override void RefreshBottomGlyph()
    {
        BottomGlyphIconName = SecurityBottomGlyphHelper.GetSecurityGlyph(Model, false);
    }

    /// <summary>
    /// Relations are still tree children even though no relations tab exists; Union keeps each item
    /// once.
    /// </summary>
    protected override IEnumerable<ITreeItemModel> GetModelChildren() =>
        Model.Properties.Cast<ITreeItemModel>().Union(Model.Relations);

    /// <summary>
    /// Uses the same mapping as ordinary data objects: property subtypes go to Properties, relation
    /// subtypes go to Relations, and anything else goes to the base class.
    /// </summary>
    public override IAdvList GetChildrenContainer(Type itemModelType)
    {
        if (typeof(DataObjectProperty).IsAssignableFrom(itemModelType))
            return Model.Properties;
        if (typeof(Relation).IsAssignableFrom(itemModelType))
            return Model.Relations;
        return base.GetChildrenContainer(itemModelType);
    }

    public override string TypeName => Resources.DataObjectTypeName;
    public override string TypePluralName => Resources.DataObjectTypePluralName;
}
