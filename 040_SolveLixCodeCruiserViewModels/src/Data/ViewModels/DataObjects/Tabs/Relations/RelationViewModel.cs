/*
 * Tree node view model for a Relation that picks its icon from the relation type and its bottom
 * glyph from whether a zero-or-one child side is allowed. It also adds and removes the relation's
 * navigation properties. The to-child property sits on the module's data object whose model is the
 * relation's ParentEntity, found through the enclosing ModuleViewModel. The to-parent property
 * sits on the enclosing data object. The model's navigation references are set or cleared only
 * alongside the matching tree child being added or removed.
 */
using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.DataObjects.Relations;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs.Relations;

public sealed class RelationViewModel(Relation model) :
    BaseTreeViewModel<Relation, RelationProperties>(model)
{
    public string Name => Model.Name;

    public override string DefaultIconName { get; } = "data-object-relation-one-to-many";

    public override void RefreshIcon()
    {
        // OneToMany falls back to the default icon; any RelationType without a case here throws.
        switch (Model.Type)
        {
            case RelationType.OneToMany:
                RestoreDefaultIcon();
                break;

            case RelationType.OneToOne:
                IconName = "data-object-relation-one-to-one";
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public override void RefreshBottomGlyph()
    {
        // A null name means no bottom glyph is shown.
        BottomGlyphIconName = Model.AllowZeroOrOneChildSide ? "relation-allow-zero" : null;
    }

    public void Refresh()
    {
        // Only raises a change notification so bindings re-read DisplayName.
        OnPropertyChanged(nameof(DisplayName));
    }

    public void ToggleNavigationToChildProperty()
    {
        // Looks up the data object for the relation's ParentEntity; if the module has none, the
        // toggle does nothing.
        var relatedObject = GetParent<ModuleViewModel>(false)
            .GetDataObjects()
            .FirstOrDefault(o => o.Model == Model.ParentEntity);
        if (relatedObject == null)
        {
            return;
        }
        // No property yet: add one, give it a unique name for the child entity (plural flag set
        // only for OneToMany), then store it on the model.
        if (Model.NavigationToChildProperty == null)
        {
            var newProperty = new NavigationToChildDataObjectProperty(Model);
            relatedObject
                .AddChild(newProperty)
                .Properties
                .Name = relatedObject.Model.GetUniqueNavigationPropertyName(Model.ChildEntity, Model.Type == RelationType.OneToMany);
            Model.NavigationToChildProperty = newProperty;
        }
        else
        {
            var existingProperty = relatedObject
                .FindChildren<NavigationToChildDataObjectPropertyViewModel>(p => p.Model == Model.NavigationToChildProperty, true, false)
                .FirstOrDefault();
            // The model refers to a property with no tree node, so only the stale reference is
            // cleared.
            if (existingProperty == null)
            {
                Model.NavigationToChildProperty = null;
                return;
            }
            // The reference is cleared only when the node was actually removed, keeping model and
            // tree in step.
            if (relatedObject.RemoveChild(existingProperty))
            {
                Model.NavigationToChildProperty = null;
            }
        }
    }

    public bool RemoveNavigationProperties()
    {
        var module      = GetParent<ModuleViewModel>(false);
        var dataObject  = GetParent<IDataObjectViewModel>(false);

        // Removes the matching to-parent navigation node from the enclosing data object, if there
        // is one.
        var navigationPropertyToChild = dataObject.FindChildren<NavigationToParentDataObjectPropertyViewModel>(p => p.Model == Model.NavigationToParentProperty, false, false).FirstOrDefault();
        if (navigationPropertyToChild != null)
        {
            dataObject.RemoveChild(navigationPropertyToChild);
            Model.NavigationToParentProperty = null;
        }
        
        // Without a to-child property there is nothing to remove on the parent entity's side.
        if (Model.NavigationToChildProperty == null)
        {
            return true;
        }
        
        var relatedObject = module.GetDataObjects().FirstOrDefault(o => o.Model == Model.ParentEntity);
        var navigationPropertyToParent = relatedObject == null
            ? null
            : relatedObject
                .FindChildren<NavigationToChildDataObjectPropertyViewModel>(p => p.Model == Model.NavigationToChildProperty, false, false)
                .FirstOrDefault();
        // If the related object or its node is missing, the model's to-child reference stays set.
        if (navigationPropertyToParent != null)
        {
            relatedObject.RemoveChild(navigationPropertyToParent);
            Model.NavigationToChildProperty = null;
        }

        // Every path returns true.
        return true;
    }

    public override string TypeName => Resources.RelationTypeName;

    public override string TypePluralName => Resources.RelationTypePluralName;
}
