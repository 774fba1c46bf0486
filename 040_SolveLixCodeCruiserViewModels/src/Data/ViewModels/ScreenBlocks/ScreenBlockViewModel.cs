/*
 * Two generic bases for screen block view models. The first links a block to its properties object
 * and reacts to DataSource changes on wizard-enabled blocks by refreshing the block regions that
 * use them. The second manages the block's field properties. Its tree children are the model's
 * Properties list. Add and remove pass through virtual hooks and then raise a UsedProperties
 * change. Helper methods add, remove and clear fields by entity field, and re-match fields after
 * the data source changes.
 */
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;

public abstract class ScreenBlockViewModel<TModel, TModelProperties, TViewModel> : BaseTreeAreaViewModel<TModel, TModelProperties>, IScreenBlockViewModel
	where TModel : ScreenBlock, new()
	where TModelProperties : ScreenBlockProperties<TModel, TViewModel>, new()
	where TViewModel : ScreenBlockViewModel<TModel, TModelProperties, TViewModel>
{
	protected ScreenBlockViewModel(TModel model) : base(model) { }

	#region IScreenBlockViewModel Members

	IScreenBlockProperties IScreenBlockViewModel.Properties => Properties;

	public bool IsValid => Properties.IsValid;

	#endregion

	protected override void OnPropertiesChanged(PropertyChangedEventArgs e)
	{
		// Only DataSource changes on blocks that support the wizard reach the regions. The base
		// handler runs afterwards in every case.
		if (e.PropertyName == "DataSource" && Model.SupportWizard)
		{
			// An inline block updates only its nearest enclosing region.
			if (Model.Inline)
			{
				UpdateBlockRegion(Parent.GetParent<BlockRegionViewModel>(true));
			}
			else
			{
				// Searches the whole module for regions whose block uses the same DataSource
				// instance, compared by reference rather than equality. ToArray takes a snapshot
				// before any region is updated.
				foreach (var blockRegion in Parent.GetParent<ModuleViewModel>(true).FindChildren<BlockRegionViewModel>(region => region.Properties.HasScreenBlock && ReferenceEquals(region.Properties.ScreenBlockViewModel.Properties.DataSource, Properties.DataSource), false, false).ToArray())
				{
					UpdateBlockRegion(blockRegion);
				}
			}
		}

		base.OnPropertiesChanged(e);
	}

	/// <summary>
	/// Wizard inputs are refreshed before the region references are cleared.
	/// </summary>
	private static void UpdateBlockRegion(BlockRegionViewModel blockRegion)
	{
		blockRegion.RefreshWizardInputs();
		blockRegion.ClearBlockRegionReferences();
	}
}

public abstract class ScreenBlockViewModel<TModel, TProperty, TModelProperties, TViewModel> : ScreenBlockViewModel<TModel, TModelProperties, TViewModel>, IScreenBlockWithFieldsViewModel
	where TModel : ScreenBlock<TProperty>, ITreeItemModel, new()
	where TProperty : ScreenBlockProperty, new()
	where TModelProperties : ScreenBlockWithFieldsProperties<TModel, TViewModel>, new()
	where TViewModel : ScreenBlockViewModel<TModel, TProperty, TModelProperties, TViewModel>
{
	protected ScreenBlockViewModel(TModel model) : base(model) { }

	protected override IEnumerable<ITreeItemModel> GetModelChildren() => Model.Properties;

	/// <summary>
	/// Index is the property count before insertion, which is the slot an appended property takes.
	/// Returning true skips the base handler for properties.
	/// </summary>
	protected override bool BeforeAddModelChild(ITreeItemModel model)
	{
		if (model is TProperty property)
		{
			HandleAddingProperty(property, Model.Properties.Count);
			return true;
		}

		return base.BeforeAddModelChild(model);
	}

	protected override void AfterAddChildModel(ITreeItemModel model)
	{
		if (model is TProperty)
			OnPropertyChanged("UsedProperties");

		base.AfterAddChildModel(model);
	}

	/// <summary>
	/// Properties and any type assignable to IScreenBlockProperty go into the model's list. Any
	/// other type gets null, meaning there is no container for it here.
	/// </summary>
	public override IAdvList GetChildrenContainer(Type itemModelType)
	{
		if (typeof(TProperty).IsAssignableFrom(itemModelType) || typeof(IScreenBlockProperty).IsAssignableFrom(itemModelType))
			return Model.Properties;

		return null;
	}

	protected override void AfterRemoveChildModel(ITreeItemModel model)
	{
		if (model is TProperty property)
		{
			HandleRemovedProperty(property);
			OnPropertyChanged("UsedProperties");
		}

		base.AfterRemoveChildModel(model);
	}

	#region IScreenBlockWithFieldsViewModel Members

	/// <summary>
	/// A lazy projection, re-evaluated on each enumeration, so it always reflects the current list.
	/// </summary>
	public IEnumerable<IEntityField> UsedProperties => Model.Properties.Select(property => property.EntityProperty);

	IScreenBlockWithFields IScreenBlockWithFieldsViewModel.Model => Model;
	IScreenBlockWithColumnsProperties IScreenBlockWithFieldsViewModel.Properties => Properties;

	#endregion

	public virtual void RaiseFieldsPositionChange()
	{
		// Recursive, so nested property view models are included as well as direct children.
		foreach (var propertyViewModel in Children.Recursive().OfType<IScreenBlockPropertyViewModel>())
			propertyViewModel.Properties.RaiseAppearanceChanged();
	}

	public void RefreshFields()
	{
		var propertyViewModels = Children.Recursive().OfType<IScreenBlockPropertyViewModel>();
		// Without a data source, every property loses its entity field.
		if (Model.DataSource == null)
		{
			foreach (var property in propertyViewModels)
				property.Properties.EntityField = null;
		}
		else
		{
			var dataSource = Model.DataSource;
			foreach (var property in propertyViewModels)
			{
				// A property is touched only if it has a field whose key is missing from the
				// current data source. Properties with no field are left alone.
				if (property.Properties.EntityField != null && !dataSource.Fields.Any(f => f.TreeKey == property.Properties.EntityFieldKey))
				{
					// Re-matches the field by name. For example, a stale "Total" binds to the new
					// source's "Total", or becomes null if the new source has no field with that
					// name.
					property.Properties.EntityField = dataSource.Fields.FirstOrDefault(f => f.Name == property.Properties.EntityField.Name);
				}
			}
		}

		// Runs after all properties are reconciled, so the fields property sees their final state.
		Properties.RefreshFieldsProperty();
	}

	public void AddFields(params IEntityField[] properties)
	{
		// Except skips fields already mapped and also drops duplicates in the arguments, so each
		// field is added at most once.
		foreach (var property in properties.Except(Model.Properties.Select(sbp => sbp.EntityProperty)))
		{
			var p = new TProperty { EntityProperty = property };
			AddChild(p);
		}
	}

	public void RemoveFields(params IEntityField[] properties)
	{
		// Looks at direct children only. The snapshot is needed because RemoveChild changes
		// Children during the loop.
		foreach (var child in Children.OfType<IScreenBlockPropertyViewModel>().Where(child => properties.Contains(child.Properties.EntityField)).ToArray())
			RemoveChild(child);
	}

	public void ClearFields(bool ignoreUnmapped)
	{
		var properties = Children.OfType<IScreenBlockPropertyViewModel>();
		// With ignoreUnmapped set, properties without an entity field are kept.
		if (ignoreUnmapped)
			properties = properties.Where(p => p.Properties.EntityField != null);

		foreach (var child in properties.ToArray())
			RemoveChild(child);
	}

	public IEnumerable<IEntityFieldViewModel> GetDataSourceFields()
	{
		var dataSourceViewModel = Properties.ResolveDataSourceViewModel(Model.DataSource.GetTreeKey());
		// An unresolved data source yields an empty sequence, never null.
		return dataSourceViewModel != null ? dataSourceViewModel.GetFields() : Array.Empty<IEntityFieldViewModel>();
	}

	/// <summary>
	/// Both hooks do nothing by default and are overridden by blocks that need layout changes, such
	/// as the details block.
	/// </summary>
	protected virtual void HandleAddingProperty(TProperty property, int index) { }

	protected virtual void HandleRemovedProperty(TProperty property) { }

	public override string TypeName => Resources.ScreenBlockTypeName;
	public override string TypePluralName => Resources.ScreenBlockTypePluralName;
}
