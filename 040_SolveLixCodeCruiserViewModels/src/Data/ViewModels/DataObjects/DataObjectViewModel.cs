/*
 * Presents a data object as a tree item whose children are the object's properties and relations,
 * and builds its editor tabs for fields, relations and a database script on demand. The
 * constructor stores the tab factory and calls RefreshContent, which only installs a lazy builder.
 * The tabs are created on the first read of Tabs and reused until the next RefreshContent. The
 * icon reflects whether the model is a system or cached object. Removing a child model also
 * unbinds it from each wizard of the enclosing module that is bound to this object.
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
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs.Relations;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common.Collections;
using SolveLix.Common.Resources;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;
using SolveLix.ViewModels.TreeView.Tabs;
using DataObject = SolveLix.CodeCruiser.Data.DataObjects.DataObject;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
#pragma warning restore CS0108
#pragma warning disable CS0108

[AddNew(typeof(Resources), "Data", NameSuffix = "NewDataObject", IconFileName = @"data-object")]
public class DataObjectViewModel :
    BaseTreeAreaViewModel<DataObject, DataObjectProperties>, IDataObjectViewModel, IDataSourceViewModel, IWizardModel
{
    /// <summary>
    /// Replaced with a fresh Lazy on each RefreshContent, so tabs built earlier are dropped and the
    /// next read of Tabs rebuilds them.
    /// </summary>
    private Lazy<TabsContentViewModel> _tabs;

    public DataObjectViewModel(DataObject model, IDataObjectTabViewModelFactory tabsFactory) : base(model, _ => false)
    {
        TabsFactory = tabsFactory;
        RefreshContent();
    }

    private IDataObjectTabViewModelFactory TabsFactory { get; }

    /// <summary>
    /// The first read runs the builder set up in RefreshContent; later reads return the same
    /// instance.
    /// </summary>
    public TabsContentViewModel Tabs => _tabs.Value;

    public bool CanCreateNavigationProperties => true;

    private static class TabCaptions
    {
        public static readonly StringResource Fields =
            new StringResource(typeof(Resources), nameof(Resources.Fields));

        public static readonly StringResource Relations =
            new StringResource(typeof(Resources), nameof(Resources.Relations));

        public static readonly StringResource Script =
            new StringResource(typeof(Resources), nameof(Resources.DatabaseScript));
    }

    private TabContentViewModel<FieldsDataObjectTabViewModel> FieldsTab { get; set; }

    private TabContentViewModel<RelationsDataObjectTabViewModel> RelationsTab { get; set; }

    IDataObject IDataObjectViewModel.Model => Model;

    public override string DefaultIconName => "data-object";

    public override bool CanCopy => true;

    public override ITreeItemModel CopyModel(ITreeItemViewModel parent)
    {
        return Model.Clone();
    }

    /// <summary>
    /// The search is recursive, so matching items anywhere below this node count, not only direct
    /// children.
    /// </summary>
    IEnumerable<ITypedMemberViewModel> IWizardModel.GetBindingMembers()
    {
        return Children.Recursive().OfType<IPlainDataObjectPropertyViewModel>();
    }

    IDataSource IDataSourceViewModel.Model => Model;

    /// <summary>
    /// Any descendant implementing IEntityFieldViewModel is returned, which includes the plain
    /// property view models.
    /// </summary>
    IEnumerable<IEntityFieldViewModel> IDataSourceViewModel.GetFields()
    {
        return Children.Recursive().OfType<IEntityFieldViewModel>();
    }

    protected override void AfterRemoveChildModel(ITreeItemModel model)
    {
        // Only wizards whose bound model is this data object lose the binding; neither side
        // overloads ==, so this is a reference comparison.
        foreach (var wizard in GetParent<ModuleViewModel>(false).GetWizards().Where(w => w.Model.Model == Model))
        {
            wizard.RemoveBindingMember(model);
        }

        base.AfterRemoveChildModel(model);
    }
    public void RefreshContent()
    {
        // Area and the factory are read only when this builder runs, on the first read of Tabs,
        // not when RefreshContent is called.
        _tabs = new Lazy<TabsContentViewModel>(() =>
        {
            var tabs = new TabsContentViewModel(Area, this);

            // FieldsTab and RelationsTab are assigned inside the builder, so they stay unset until
            // Tabs is first read.
            FieldsTab = tabs.AddTab<FieldsDataObjectTabViewModel>(
                TabCaptions.Fields.GetLocalization(),
                TabsFactory.CreateFields(this),
                typeof(IDataObjectPropertyViewModel));

            RelationsTab = tabs.AddTab<RelationsDataObjectTabViewModel>(
                TabCaptions.Relations.GetLocalization(),
                TabsFactory.CreateRelations(this),
                typeof(RelationViewModel));

            // The entity's DDL; no tree item selects it.
            tabs.AddTab(TabCaptions.Script.GetLocalization(), TabsFactory.CreateScript(this));

            // InitTabs runs only after every tab has been added.
            tabs.InitTabs();
            return tabs;
        });
    }

    public override void RefreshIcon()
    {
        // System takes precedence over cached: a model with both flags gets the system icon, and
        // one with neither falls back to the default icon.
        if (Model.IsSystem)
        {
            IconName = "data-object-system";
            return;
        }
        if (Model.IsCached)
        {
            IconName = "data-object-cache";
            return;
        }
        RestoreDefaultIcon();
    }

    public override void RefreshBottomGlyph()
    {
        BottomGlyphIconName = SecurityBottomGlyphHelper.GetSecurityGlyph(Model, false);
    }

    /// <summary>
    /// Properties come before relations, and Union drops duplicates by default equality, so a model
    /// in both lists appears once.
    /// </summary>
    protected override IEnumerable<ITreeItemModel> GetModelChildren() =>
        Model.Properties.Cast<ITreeItemModel>().Union(Model.Relations);

    /// <summary>
    /// Maps a child model type to the list that stores it: a DataObjectProperty subtype goes to
    /// Properties, a Relation subtype goes to Relations, and any other type is left to the base
    /// class.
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
