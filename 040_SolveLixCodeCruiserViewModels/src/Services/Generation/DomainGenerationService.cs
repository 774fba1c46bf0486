using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using VelveLia.Extensions.DependencyInjection;

using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Services.UserManagement;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Common.Data;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Relations;
using System.Diagnostics.CodeAnalysis;
using System;

namespace SolveLix.CodeCruiser.ViewModels.Services.Generation
{
	/// <summary>
	/// Registered as one shared instance. The only state it keeps is the two injected services, so
	/// all other data lives in the Module, screens and blocks passed into each call.
	/// </summary>
	[ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
	public class DomainGenerationService : IDomainGenerationService
	{
		/// <summary>
		/// Stores both services as given. They are used only when wizard controls are built and
		/// when user-management wizards are recreated from their template.
		/// </summary>
		public DomainGenerationService(IControlSetHolder controlSetHolder, IControlPropertiesService controlPropertiesService)
		{
			this.ControlSetHolder = controlSetHolder;
			this.ControlPropertiesService = controlPropertiesService;
		}

		/// <summary>
		/// Creates wizard property and combo box controls, and supplies the control set handed to
		/// the user-management wizard factories.
		/// </summary>
		private IControlSetHolder ControlSetHolder { get; }

		private IControlPropertiesService ControlPropertiesService { get; }

		public void NormalizeImportedDomain(Module module)
		{
			// A null module fails here at once, because the helpers below dereference it without
			// checks.
			if (module == null)
			{
				throw new ArgumentNullException(nameof(module));
			}

			// The screen group merge runs inside the first step, before any pass walks the
			// screens, so every later pass sees the group list it leaves behind.
			NormalizeImportedScreenTree(module);
			NormalizeImportedWizards(module);
			NormalizeImportedScreenActions(module);

			// One type manager is fetched for the whole module and shared by every chart repair
			// below.
			IDataTypeManager types = module.GetTypesManager();
			// The screens are taken as an array, so the chart pass walks a fixed snapshot across
			// all groups.
			var screens = module.ScreenGroups.SelectMany(g => g.Screens).ToArray();

			foreach (SolveLix.CodeCruiser.Data.Screens.Screen screen in screens)
			{
				foreach (SolveLix.CodeCruiser.Data.Screens.BlockRegion region in screen.GetBlockRegions())
				{
					// Only chart-like blocks are touched. Other block kinds, and charts without a
					// data source, keep their bindings exactly as imported.
					if (!(region.ScreenBlock is SolveLix.CodeCruiser.Data.ScreenBlocks.IChartLikeScreenBlock chartBlock))
					{
						continue;
					}

					IDataSource dataSource = chartBlock.DataSource;
					if (dataSource == null)
					{
						continue;
					}

					RepairChartScreenBlockBindings(dataSource, chartBlock, types);
				}
			}
		}

		/// <summary>
		/// Forwards to the interface overload. The cast makes overload resolution pick that method
		/// instead of calling this one again.
		/// </summary>
		public void RepairChartScreenBlockBindings(IDataSource dataSource, SolveLix.CodeCruiser.Data.ScreenBlocks.ChartScreenBlock chartBlock, IDataTypeManager typeManager)
		{
			RepairChartScreenBlockBindings(dataSource, (SolveLix.CodeCruiser.Data.ScreenBlocks.IChartLikeScreenBlock)chartBlock, typeManager);
		}

		public void RepairChartScreenBlockBindings(IDataSource dataSource, SolveLix.CodeCruiser.Data.ScreenBlocks.IChartLikeScreenBlock chartBlock, IDataTypeManager typeManager)
		{
			// Any null argument makes the call do nothing.
			if (dataSource is null || chartBlock is null || typeManager is null)
			{
				return;
			}

			// Rebinds the category to the matching field object in dataSource.Fields. When no
			// field matches, the category becomes null rather than keeping a field the source no
			// longer has.
			IEntityField? category = CanonicalizeDataSourceField(dataSource, chartBlock.CategorySeries?.GetEffectiveEntityProperty(dataSource));
			chartBlock.CategorySeries.EntityProperty = category;

			// Iterates a copy so each series can be rebound. A series whose field has no match in
			// the source gets a null EntityProperty and is dropped by the next loop.
			foreach (ChartScreenBlockSeries series in chartBlock.Series.ToArray())
			{
				series.EntityProperty = CanonicalizeDataSourceField(dataSource, series.GetEffectiveEntityProperty(dataSource));
			}

			// Walks backward so RemoveAt does not shift indexes still to be visited. With series
			// [A, null, null], index 2 and then index 1 are removed, and A stays at 0.
			for (int i = chartBlock.Series.Count - 1; i >= 0; i--)
			{
				if (chartBlock.Series[i].EntityProperty is null)
				{
					chartBlock.Series.RemoveAt(i);
				}
			}

			// Validation runs after the rebinding. The category must still resolve to a source
			// field and must not be a byte array. There must be at least one series, and each must
			// be numeric and not binary.
			IEntityField? categoryEffective = chartBlock.CategorySeries?.GetEffectiveEntityProperty(dataSource);
			bool categoryIsValid = categoryEffective is not null
				&& CanonicalizeDataSourceField(dataSource, categoryEffective) is not null
				&& !IsChartBinaryField(categoryEffective, typeManager);
			bool seriesAreValid = chartBlock.Series.Count > 0
				&& chartBlock.Series.All(s =>
				{
					IEntityField? effective = s.GetEffectiveEntityProperty(dataSource);
					return effective is not null
						&& IsChartNumericValueField(effective, typeManager)
						&& !IsChartBinaryField(effective, typeManager);
				});

			// Any failure discards all bindings and regenerates them from the data source. A chart
			// with a valid category but zero series left is rebuilt too.
			if (!categoryIsValid || !seriesAreValid)
			{
				ResetAndPopulateGeneratedChartScreenBlock(dataSource, chartBlock, typeManager);
			}
		}

		/// <summary>
		/// Binds the data source and fills the chart from it. Existing series are not cleared
		/// first, unlike on the reset path used by the repair method, so this expects a block
		/// without series.
		/// </summary>
		public void PopulateChartLikeScreenBlock(IDataSource dataQuery, SolveLix.CodeCruiser.Data.ScreenBlocks.IChartLikeScreenBlock chartBlock, SolveLix.DatatypeSystem.Contracts.IDataTypeManager typeManager)
		{
			if (dataQuery is null || chartBlock is null || typeManager is null)
			{
				return;
			}

			chartBlock.DataSource = dataQuery;
			PopulateGeneratedChartScreenBlock(dataQuery, chartBlock, typeManager);
		}
		/// <summary>
		/// Groups and screens each get their own case-insensitive set of taken names, shared across
		/// the whole module, so every call sees what earlier calls recorded. Screen names are never
		/// checked against group names.
		/// </summary>
		private static void NormalizeImportedScreenTree(Module module)
		{
			ScreenGroupDeduplicator.MergeByNormalizedName(module);

			var usedGroupNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			// Iterates a snapshot of the groups left after MergeByNormalizedName.
			foreach (SolveLix.CodeCruiser.Data.Screens.ScreenGroup group in module.ScreenGroups.ToArray())
			{
				group.Name = ImportedArtifactNaming.NormalizeAndReserveGeneratedName(group.Name, "ScreenGroup", usedGroupNames);
				// NormalizeGeneratedTitle receives the already-normalized Name as its second
				// argument, so Name must be assigned first.
				group.DisplayName = ImportedArtifactNaming.NormalizeGeneratedTitle(group.DisplayName, group.Name);
			}

			var usedScreenNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			foreach (SolveLix.CodeCruiser.Data.Screens.Screen screen in module.ScreenGroups.SelectMany(g => g.Screens))
			{
				screen.Name = ImportedArtifactNaming.NormalizeAndReserveGeneratedName(screen.Name, "Screen", usedScreenNames);
				screen.DisplayName = ImportedArtifactNaming.NormalizeGeneratedTitle(screen.DisplayName, screen.Name);
			}
		}

		/// <summary>
		/// Wizard names share one set for the whole module. Each wizard starts a fresh set for its
		/// pages and page groups, so two wizards may contain items with the same name.
		/// </summary>
		private static void NormalizeImportedWizards(Module module)
		{
			var usedWizardNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			foreach (SolveLix.CodeCruiser.Data.Wizards.Wizard wizard in module.Wizards)
			{
				wizard.Name = ImportedArtifactNaming.NormalizeAndReserveGeneratedName(wizard.Name, "Wizard", usedWizardNames);

				var usedItemNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
				NormalizeImportedWizardItems(wizard, usedItemNames);
			}
		}

		/// <summary>
		/// Converts refresh-typed wizard actions on every screen and on every item nested anywhere
		/// inside its content, using EnumerateScreenItems for the walk.
		/// </summary>
		private static void NormalizeImportedScreenActions(Module module)
		{
			foreach (SolveLix.CodeCruiser.Data.Screens.Screen screen in module.ScreenGroups.SelectMany(g => g.Screens))
			{
				NormalizeRefreshActions(screen);
				foreach (IScreenItem item in EnumerateScreenItems(screen.Content.Children))
				{
					NormalizeRefreshActions(item);
				}
			}
		}

		/// <summary>
		/// Depth-first, pre-order walk without recursion. Children are pushed in reverse so they
		/// pop in list order: for a root A with children B and C, the order is A, B, B's
		/// descendants, then C. A null roots argument yields nothing.
		/// </summary>
		private static IEnumerable<IScreenItem> EnumerateScreenItems(IEnumerable<IScreenItem>? roots)
		{
			var stack = new Stack<IScreenItem>(roots ?? Enumerable.Empty<IScreenItem>());
			while (stack.Count > 0)
			{
				IScreenItem current = stack.Pop();
				yield return current;

				// A null item can only come from the roots sequence itself, because null children
				// are never pushed. It is still yielded, and NormalizeRefreshActions ignores it.
				if (current?.Children == null)
				{
					continue;
				}

				for (int i = current.Children.Count - 1; i >= 0; i--)
				{
					IScreenItem? child = current.Children[i];
					if (child != null)
					{
						stack.Push(child);
					}
				}
			}
		}

		/// <summary>
		/// Replaces each WizardAction whose ActionType is Refresh with a RefreshAction at the same
		/// index. Name, texts, image, position, toolbar alignment and shortcut are copied over; the
		/// Wizard reference and any other settings are not.
		/// </summary>
		private static void NormalizeRefreshActions(IActionOwner? owner)
		{
			if (owner?.Actions is null || owner.Actions.Count == 0)
			{
				return;
			}

			// Replacing by index keeps every action in its position, and the for loop lets the
			// code write into the list while walking it.
			for (int i = 0; i < owner.Actions.Count; i++)
			{
				if (owner.Actions[i] is not SolveLix.CodeCruiser.Data.Actions.WizardAction wizardAction || wizardAction.ActionType != ActionType.Refresh)
				{
					continue;
				}

				var refreshAction = new SolveLix.CodeCruiser.Data.Actions.RefreshAction();
				// A blank or whitespace name falls back to "Refresh", the name CreateScreenActions
				// uses, so a later regeneration recognizes and replaces this action.
				refreshAction.Name = string.IsNullOrWhiteSpace(wizardAction.Name) ? "Refresh" : wizardAction.Name;
				refreshAction.DisplayName = wizardAction.DisplayName;
				refreshAction.Description = wizardAction.Description;
				refreshAction.ImageLink = wizardAction.ImageLink;
				refreshAction.Position = wizardAction.Position;
				refreshAction.ToolbarAlligement = wizardAction.ToolbarAlligement;
				refreshAction.Shortcut = wizardAction.Shortcut;

				owner.Actions[i] = refreshAction;
			}
		}

		/// <summary>
		/// Walks a snapshot of the items and recurses into page groups with the same name set, so
		/// names are unique across every level of one wizard. Items that are neither groups nor
		/// pages are left untouched.
		/// </summary>
		private static void NormalizeImportedWizardItems(SolveLix.CodeCruiser.Data.Wizards.WizardItemOwner owner, ISet<string> usedItemNames)
		{
			foreach (IWizardItem item in owner.Items.ToArray())
			{
				switch (item)
				{
					case WizardPagesGroup group:
						// The caption is read before renaming. A null caption is replaced by the
						// new, normalized name, because the ?? below is evaluated after the
						// rename.
						string existingGroupCaption = group.DisplayName;
						group.Name = ImportedArtifactNaming.NormalizeAndReserveGeneratedName(group.Name, "WizardPagesGroup", usedItemNames);
						group.DisplayName = ImportedArtifactNaming.NormalizeGeneratedTitle(existingGroupCaption ?? group.Name, group.Name);
						NormalizeImportedWizardItems(group, usedItemNames);
						break;

					case WizardPage page:
						string existingPageCaption = page.DisplayName;
						page.Name = ImportedArtifactNaming.NormalizeAndReserveGeneratedName(page.Name, "WizardPage", usedItemNames);
						page.DisplayName = ImportedArtifactNaming.NormalizeGeneratedTitle(existingPageCaption ?? page.Name, page.Name);
						break;
				}
			}
		}

		/// <summary>
		/// Links blocks on a screen to a master grid with ScreenBlockRelation entries built from
		/// matching key or foreign-key fields. Grids only count when they have a data source; with
		/// none, nothing is added.
		/// </summary>
		public void EnsureGeneratedBlockRelations(SolveLix.CodeCruiser.Data.Screens.Screen screen)
		{
			if (screen?.Content == null)
			{
				return;
			}

			var grids = screen.GetBlockRegions()
				.Where(r => r.ScreenBlock is SolveLix.CodeCruiser.Data.ScreenBlocks.GridScreenBlock && r.ScreenBlock.DataSource != null)
				.ToArray();

			if (grids.Length == 0)
			{
				return;
			}

			// Top-level grids define the master block; otherwise the first grid found is used.
			var topLevelGrids = screen.GetRoots()
				.Where(r => r.ScreenBlock is SolveLix.CodeCruiser.Data.ScreenBlocks.GridScreenBlock && r.ScreenBlock.DataSource != null)
				.ToArray();

			// If no root is a grid but a nested tab holds grids G1 and G2, G1 becomes the primary.
			// If a root grid R exists, R wins even when nested grids come earlier in the region
			// list.
			SolveLix.CodeCruiser.Data.Screens.BlockRegion primaryGrid = topLevelGrids.Length > 0 ? topLevelGrids[0] : grids[0];

			// Walks a snapshot of the regions. A region that is already the child of any relation
			// keeps that relation, so repeated calls add no duplicates.
			foreach (SolveLix.CodeCruiser.Data.Screens.BlockRegion region in screen.GetBlockRegions().ToArray())
			{
				if (!ShouldAutoRelateRegion(region, primaryGrid))
				{
					continue;
				}

				if (screen.BlockRelations.Any(r => r.Child == region))
				{
					continue;
				}

				// Parents are tried in order, the primary first and then the other grids. The
				// first one for which a relation can be built wins. If none fits, the region stays
				// unrelated.
				foreach (SolveLix.CodeCruiser.Data.Screens.BlockRegion parentRegion in OrderedCandidateParentGrids(primaryGrid, grids))
				{
					if (TryAddBlockRelation(screen, parentRegion, region))
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Only grid, details, chart and dashboard blocks that have a data source are candidates,
		/// and never the primary grid itself.
		/// </summary>
		private static bool ShouldAutoRelateRegion(SolveLix.CodeCruiser.Data.Screens.BlockRegion region, SolveLix.CodeCruiser.Data.Screens.BlockRegion primaryGrid)
		{
			if (region == primaryGrid || region.ScreenBlock?.DataSource == null)
			{
				return false;
			}

			return region.ScreenBlock is SolveLix.CodeCruiser.Data.ScreenBlocks.GridScreenBlock
				or SolveLix.CodeCruiser.Data.ScreenBlocks.DetailsScreenBlock
				or SolveLix.CodeCruiser.Data.ScreenBlocks.ChartScreenBlock
				or SolveLix.CodeCruiser.Data.ScreenBlocks.DashboardScreenBlock;
		}

		/// <summary>
		/// Lazily yields the primary grid, then every other grid in region order. The child region
		/// can appear here when it is itself a grid; TryAddBlockRelation then rejects it, because
		/// both sides are grids over the same entity.
		/// </summary>
		private static IEnumerable<SolveLix.CodeCruiser.Data.Screens.BlockRegion> OrderedCandidateParentGrids(
			SolveLix.CodeCruiser.Data.Screens.BlockRegion primaryGrid,
			SolveLix.CodeCruiser.Data.Screens.BlockRegion[] grids)
		{
			yield return primaryGrid;

			foreach (SolveLix.CodeCruiser.Data.Screens.BlockRegion grid in grids)
			{
				if (grid != primaryGrid)
				{
					yield return grid;
				}
			}
		}

		/// <summary>
		/// Builds a relation from parentRegion to childRegion and adds it to the screen only when
		/// field pairs were found. Otherwise the screen is left unchanged and false is returned.
		/// </summary>
		private static bool TryAddBlockRelation(SolveLix.CodeCruiser.Data.Screens.Screen screen, SolveLix.CodeCruiser.Data.Screens.BlockRegion parentRegion, SolveLix.CodeCruiser.Data.Screens.BlockRegion childRegion)
		{
			IDataSource? dsParent = parentRegion.ScreenBlock.DataSource;
			IDataSource? dsChild = childRegion.ScreenBlock.DataSource;
			if (dsParent == null || dsChild == null)
			{
				return false;
			}

			// Two grids over the same entity are never related to each other.
			if (dsParent.PrimaryEntity == dsChild.PrimaryEntity && parentRegion.ScreenBlock is GridScreenBlock && childRegion.ScreenBlock is GridScreenBlock)
			{
				return false;
			}

			List<ScreenBlockRelationField>? fields;
			// When both blocks share an entity, such as a grid and a details block, they are
			// linked on the primary key fields. Different entities are linked through a
			// foreign-key field found in the child.
			if (dsParent.PrimaryEntity == dsChild.PrimaryEntity)
			{
				if (!TryBuildSameEntityKeyRelation(parentRegion, childRegion, dsParent, out fields))
				{
					return false;
				}
			}
			else if (!TryBuildForeignKeyRelation(parentRegion, childRegion, dsParent, dsChild, out fields))
			{
				return false;
			}

			var relation = new ScreenBlockRelation
			{
				Parent = parentRegion,
				Child = childRegion,
			};

			foreach (ScreenBlockRelationField field in fields)
			{
				relation.Fields.Add(field);
			}

			screen.BlockRelations.Add(relation);
			return true;
		}

		/// <summary>
		/// Every key field must be present, by exact case-sensitive name, in both regions' fields.
		/// A composite key with one part missing yields no relation at all. The key comes from the
		/// parent source, whose entity equals the child's on this path.
		/// </summary>
		private static bool TryBuildSameEntityKeyRelation(
			SolveLix.CodeCruiser.Data.Screens.BlockRegion parentRegion,
			SolveLix.CodeCruiser.Data.Screens.BlockRegion childRegion,
			IDataSource dataSource,
			out List<ScreenBlockRelationField>? fields)
		{
			fields = null;

			IEntityKey? key = dataSource.PrimaryEntity?.Key;
			if (key?.Fields == null || !key.Fields.Any())
			{
				return false;
			}

			var mapped = new List<ScreenBlockRelationField>();
			foreach (IEntityField keyField in key.Fields)
			{
				IEntityField? parentField = parentRegion.GetFields().FirstOrDefault(f => f.Name == keyField.Name);
				IEntityField? childField = childRegion.GetFields().FirstOrDefault(f => f.Name == keyField.Name);
				if (parentField is null || childField is null)
				{
					return false;
				}

				mapped.Add(new ScreenBlockRelationField
				{
					ParentField = parentField,
					ChildField = childField,
				});
			}

			fields = mapped;
			return mapped.Count > 0;
		}

		/// <summary>
		/// Returns at most one field pair. Parent key fields are checked in order, and one absent
		/// from the parent region's fields is skipped. For each key field that is present, the
		/// child's fields are searched case-insensitively for three names in turn.
		/// </summary>
		private static bool TryBuildForeignKeyRelation(
			SolveLix.CodeCruiser.Data.Screens.BlockRegion parentRegion,
			SolveLix.CodeCruiser.Data.Screens.BlockRegion childRegion,
			IDataSource dsParent,
			IDataSource dsChild,
			out List<ScreenBlockRelationField>? fields)
		{
			fields = null;

			IEntityField[]? keys = dsParent.PrimaryEntity?.Key?.Fields?.ToArray();
			if (keys is null || keys.Length == 0)
			{
				return false;
			}

			foreach (IEntityField keyField in keys)
			{
				// The parent side matches the key name exactly with ==, unlike the
				// case-insensitive search on the child side.
				IEntityField? parentField = parentRegion.GetFields().FirstOrDefault(f => f.Name == keyField.Name);
				if (parentField is null)
				{
					continue;
				}

				string parentEntityName = dsParent.PrimaryEntity!.Name;
				// Parent entity Order with key field Id gives the candidates OrderId, Id and IdId,
				// tried in that order. A child field named orderid matches the first one and ends
				// the search.
				string[] candidateNames =
				{
					parentEntityName + "Id",
					keyField.Name,
					keyField.Name + "Id"
				};

				foreach (string candidate in candidateNames)
				{
					IEntityField? childField = childRegion.GetFields().FirstOrDefault(f =>
						string.Equals(f.Name, candidate, StringComparison.OrdinalIgnoreCase));
					if (childField is null)
					{
						continue;
					}

					fields = new List<ScreenBlockRelationField>
					{
						new ScreenBlockRelationField
						{
							ParentField = parentField,
							ChildField = childField,
						}
					};
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Adds one DataQuery for each data object whose domain type is known and that is not a
		/// system object, named after it with a Query suffix. An existing query with that name in
		/// any casing prevents a second one, so reruns add only missing queries.
		/// </summary>
		public void CreateDataQueries(SolveLix.CodeCruiser.Data.Module module)
		{
			var dataObjects = module.GetAllDataObjects().ToList();
			foreach (IDataObject modelo in dataObjects)
			{
				if (modelo.DomainType == DomainEntityType.Unknown || modelo.IsSystem)
				{
					continue;
				}

				var queryName = modelo.Name + "Query";
				if (module.DataQueries.Any(q => string.Equals(q.Name, queryName, StringComparison.OrdinalIgnoreCase)))
				{
					continue;
				}

				var queryModel = new SolveLix.CodeCruiser.Data.DataQueries.DataQuery()
				{
					Name = queryName,
					PrimaryEntity = modelo,
					DomainGroup = modelo.DomainGroup,
					DomainType = modelo.DomainType
				};

				// Any exception while adding properties is swallowed. The query is still added
				// below, with whatever properties were added before the failure.
				try
				{
					foreach (var property in modelo.GetDomainFields())
					{
						// Each domain field becomes a path property, parsed from the field's name
						// against the primary entity with '.' separating the path steps.
						var propertyQuery = new PathDataQueryProperty(DataObjectPropertyPath.Parse(property.Name, queryModel.PrimaryEntity, '.'))
						{
							Name = property.Name,
						};
						queryModel.Properties.Add(propertyQuery);
					}

					// After the direct fields, navigation properties and child collections may add
					// dictionary display fields through QueryFieldPathAuthoring.
					foreach (INavigationDataObjectProperty navigationProperty in modelo.GetNavigationProperties())
					{
						QueryFieldPathAuthoring.TryAddNavigationDictionaryDisplayField(queryModel, modelo, navigationProperty);
					}

					QueryFieldPathAuthoring.EnsureChildCollectionDictionaryDisplayFields(queryModel, modelo);
				}
				catch (Exception)
				{
				}

				module.DataQueries.Add(queryModel);
			}
		}

		/// <summary>
		/// Creates a wizard for each known, non-system data object, named after it with a Wizard
		/// suffix, fills its pages and adds it. A name already taken in any casing is skipped.
		/// CreateScreenActions later looks up this exact name, case-sensitively, to bind its Create
		/// and Edit actions.
		/// </summary>
		public void CreateWizards(SolveLix.CodeCruiser.Data.Module module)
		{
			var modelos = module.GetAllDataObjects().ToArray();

			foreach (IDataObject modelo in modelos)
			{
				// An exception while building or populating one wizard skips only that object.
				// Because the Add comes last, nothing partial reaches module.Wizards.
				try
				{
					if (modelo.DomainType == DomainEntityType.Unknown || modelo.IsSystem)
					{
						continue;
					}

					var wizardName = modelo.Name + "Wizard";
					if (module.Wizards.Any(w => string.Equals(w.Name, wizardName, StringComparison.OrdinalIgnoreCase)))
					{
						continue;
					}

					// Crea el wizard base
					var wizard = new SolveLix.CodeCruiser.Data.Wizards.Wizard(modelo) { Name = wizardName };

					// Agrega las páginas del wizard según la configuración
					PopulateWizardPages(module, wizard);

					module.Wizards.Add(wizard);
				}
				catch (Exception)
				{
					continue;
				}
			}
		}

		/// <summary>
		/// Rebuilds a wizard's step pages from its model's domain fields, unless the wizard is
		/// protected or already has an authored layout. Only direct StepWizardPage items are
		/// removed before rebuilding; other item kinds stay.
		/// </summary>
		public void PopulateWizardPages(SolveLix.CodeCruiser.Data.Module module, SolveLix.CodeCruiser.Data.Wizards.Wizard wizard)
		{
			if (IsProtectedSystemOrUserManagementWizard(wizard))
			{
				return;
			}

			if (HasAuthoredWizardLayout(wizard))
			{
				return;
			}

			// Limpia cualquier página previa para evitar duplicados al re-generar.
			foreach (StepWizardPage stp in wizard.Items.OfType<StepWizardPage>().ToArray())
			{
				wizard.Items.Remove(stp);
			}

			// Verifica si debe crear páginas paso a paso
			var model = wizard.Model as IDataObject;
			// The model check comes after the removal. A wizard whose model is not a data object,
			// or is of Unknown type, therefore loses its single empty page, if it had one, and
			// gets none back.
			if (model == null || model.DomainType == DomainEntityType.Unknown || model.IsSystem)
				return;

			var allDataObjects = module.GetAllDataObjects().ToList();
			AddWizardPagesForEntity(module, model, wizard, allDataObjects);
		}

		/// <summary>
		/// A wizard is protected when its model is a system data object, or when its name matches
		/// one of four fixed user-management wizard names, ignoring case. A null wizard is not
		/// protected.
		/// </summary>
		private static bool IsProtectedSystemOrUserManagementWizard(SolveLix.CodeCruiser.Data.Wizards.Wizard? wizard)
		{
			if (wizard is null)
			{
				return false;
			}

			if (wizard.Model is IDataObject generationModel && generationModel.IsSystem)
			{
				return true;
			}

			string name = wizard.Name ?? string.Empty;
			return name.Equals("UserWizard", StringComparison.OrdinalIgnoreCase)
				|| name.Equals("RoleWizard", StringComparison.OrdinalIgnoreCase)
				|| name.Equals("UserRoleWizard", StringComparison.OrdinalIgnoreCase)
				|| name.Equals("RolePermissionWizard", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// For each template wizard that exists in the module by name but has no StepWizardPage
		/// among its direct items, a fresh wizard from the template's factory takes its place.
		/// Template wizards absent from the module are not created here.
		/// </summary>
		public void RepairEmptyUserManagementWizards(SolveLix.CodeCruiser.Data.Module module)
		{
			if (module is null)
			{
				return;
			}

			var template = new SolveLix.CodeCruiser.ViewModels.Services.UserManagement.UserManagementTemplate();
			IDataTypeManager types = module.GetTypesManager();

			// Passed to each factory to look up data objects by name, ignoring case. A missing
			// object throws InvalidOperationException, which ends this method; replacements made
			// earlier stay in place and later descriptors are not processed.
			IDataSource ResolveDataSource(string name)
			{
				IDataObject? dataObject = module.GetAllDataObjects()
					.FirstOrDefault(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase));
				return dataObject ?? throw new InvalidOperationException($"User Management data object '{name}' was not found.");
			}

			foreach (SolveLix.CodeCruiser.ViewModels.Services.UserManagement.IWizardDescriptor descriptor in template.Wizards)
			{
				SolveLix.CodeCruiser.Data.Wizards.Wizard? existing = module.Wizards.FirstOrDefault(wizard =>
					string.Equals(wizard.Name, descriptor.Name, StringComparison.OrdinalIgnoreCase));
				if (existing is null)
				{
					continue;
				}

				if (existing.Items.OfType<SolveLix.CodeCruiser.Data.Wizards.StepWizardPage>().Any())
				{
					continue;
				}

				SolveLix.CodeCruiser.Data.Wizards.Wizard replacement = descriptor.Factory.Create(types, ControlSetHolder.ControlSet, ControlPropertiesService, ResolveDataSource);
				// The index is taken before removal. After Remove the count drops by one, so the
				// old index is at most the new count and Insert is valid. With three wizards and
				// the match at 2, two remain, and Insert(2, ...) appends at that same position.
				int index = module.Wizards.IndexOf(existing);
				module.Wizards.Remove(existing);
				if (index >= 0 && index <= module.Wizards.Count)
				{
					module.Wizards.Insert(index, replacement);
				}
				else
				{
					module.Wizards.Add(replacement);
				}
			}
		}

		/// <summary>
		/// Builds one StepWizardPage per domain group, in the order the groups first occur among
		/// the fields, then an Other Fields page for fields without a group. All page names share
		/// one set, so the Ungrouped page cannot take a group page's name.
		/// </summary>
		private void AddWizardPagesForEntity(SolveLix.CodeCruiser.Data.Module module, IDataObject dataObject, SolveLix.CodeCruiser.Data.Wizards.Wizard wizard, List<IDataObject> allDataObjects)
		{
			var types = module.GetTypesManager();
			// A field whose name has "Id" as a word part ("Id", "CartId") is left out here; such
			// fields go to CreateComboBoxWizardPage instead. "Width" or "Identity" stay here.
			var editableProperties = dataObject.GetDomainFields().Where(p => !IsIdFieldName(p.Name)).ToList();
			var propertiesByGroup = editableProperties
				.Where(p => p.DomainGroup != null)
				.GroupBy(p => p.DomainGroup!)
				.ToList();
			var usedPageNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			foreach (var group in propertiesByGroup)
			{
				// A group named exactly "default", compared case-sensitively, becomes default1
				// before normalization. Any other name is passed on unchanged.
				var name = group.Key.Name == "default" ? group.Key.Name + "1" : group.Key.Name;
				var groupPage = new StepWizardPage
				{
					Name = ImportedArtifactNaming.NormalizeAndReserveGeneratedName(name, "WizardPage", usedPageNames),
					DisplayName = group.Key.DisplayName,
					BannerTitle = group.Key.DisplayName
				};
				foreach (var property in group)
				{
					PropertyControl page = this.ControlSetHolder.CreateWizardProperty(this.ControlPropertiesService, property, types);
					groupPage.Controls.Add(page);
				}

				// Add combobox pages for related entities (e.g., CartId, BillingAddressId)
				var comboPages = CreateComboBoxWizardPage(this.ControlSetHolder, this.ControlPropertiesService, types, allDataObjects, dataObject);
				foreach (var comboPage in comboPages)
				{
					groupPage.Controls.Add(comboPage);
				}

				wizard.Items.Add(groupPage);
			}

			var ungroupedProperties = editableProperties.Where(p => p.DomainGroup == null).ToList();
			// Other Fields is added only when some editable field has no group. An entity whose
			// fields are all Id-like gets no pages at all, and its combo boxes are not added
			// anywhere.
			if (ungroupedProperties.Any())
			{
				var others = new StepWizardPage()
				{
					Name = ImportedArtifactNaming.NormalizeAndReserveGeneratedName("Ungrouped", "WizardPage", usedPageNames),
					DisplayName = "Other Fields",
					BannerTitle = "Other Fields",
				};
				foreach (var p in ungroupedProperties)
				{
					PropertyControl page = this.ControlSetHolder.CreateWizardProperty(this.ControlPropertiesService, p, types);
					others.Controls.Add(page);
				}

				// Add combobox pages for related entities
				var comboPages = CreateComboBoxWizardPage(this.ControlSetHolder, this.ControlPropertiesService, types, allDataObjects, dataObject);
				foreach (var comboPage in comboPages)
				{
					others.Controls.Add(comboPage);
				}

				wizard.Items.Add(others);
			}
		}

		/// <summary>
		/// No step pages gives false, so the wizard is regenerated, and one page without controls
		/// also gives false. One page with any control, or two pages even if empty, gives true, and
		/// the wizard is kept. Pages are collected through GetAllPages, not only from the direct
		/// items.
		/// </summary>
		private static bool HasAuthoredWizardLayout(SolveLix.CodeCruiser.Data.Wizards.Wizard wizard)
		{
			List<SolveLix.CodeCruiser.Data.Wizards.StepWizardPage> existingPages = wizard.GetAllPages().OfType<SolveLix.CodeCruiser.Data.Wizards.StepWizardPage>().ToList();
			if (existingPages.Count == 0)
			{
				return false;
			}

			// A one-page wizard without controls can be rebuilt from the entity.
			// Multi-page and populated wizards are treated as authored and preserved.
			if (existingPages.Count > 1)
			{
				return true;
			}

			return existingPages.Exists(page => page.Controls.Count > 0);
		}

		/// <summary>
		/// Builds one screen group per distinct domain group of the module's data objects, then one
		/// screen per Dictionary or Entity query in that group. A screen is skipped when any screen
		/// in the module already has the entity's name in any casing. Groups without screens are
		/// removed at the end, including ones that existed before the call.
		/// </summary>
		public void CreateScreens(SolveLix.CodeCruiser.Data.Module module)
		{
			// Only queries already in module.DataQueries are used, so CreateDataQueries must run
			// first for data objects to get screens.
			List<SolveLix.CodeCruiser.Data.DataQueries.DataQuery> queries = module.DataQueries.ToList();

			// 1. Crear/ensamblar grupos (namespaces) a partir de DataObjects que tienen DomainGroup.
			var namespaces = module.DataObjects
				.Where(o => o.DomainGroup != null)
				.Select(o => new { name = o.DomainGroup!.Name, display = o.DomainGroup!.DisplayName })
				.Distinct()
				.ToList();

			foreach (var ns in namespaces)
			{
				var groupKey = ImportedArtifactNaming.NormalizeGeneratedName(ns.name, "ScreenGroup");

				// Busca uno existente por Name (clave estable), ignorando mayúsculas/minúsculas.
				var groupModel = module.ScreenGroups.FirstOrDefault(g =>
					string.Equals(g.Name, groupKey, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(ImportedArtifactNaming.NormalizeGeneratedName(g.Name, "ScreenGroup"), groupKey, StringComparison.OrdinalIgnoreCase));
				if (groupModel is null)
				{
					groupModel = new SolveLix.CodeCruiser.Data.Screens.ScreenGroup
					{
						Name = groupKey,
						DisplayName = ImportedArtifactNaming.NormalizeGeneratedTitle(ns.display ?? ns.name, groupKey)
					};

					module.ScreenGroups.Add(groupModel);
				}
				else if (!string.Equals(groupModel.Name, groupKey, StringComparison.OrdinalIgnoreCase))
				{
					groupModel.Name = groupKey;
					if (string.IsNullOrWhiteSpace(groupModel.DisplayName))
					{
						groupModel.DisplayName = ImportedArtifactNaming.NormalizeGeneratedTitle(ns.display ?? ns.name, groupKey);
					}
				}

				// 2. Crear pantalla para cada modelo de datos en ese namespace (por nombre de modelo).
				foreach (var dq in queries.Where(q => q.PrimaryEntity.DomainGroup != null
					&& string.Equals(ImportedArtifactNaming.NormalizeGeneratedName(q.PrimaryEntity.DomainGroup!.Name, "ScreenGroup"), groupKey, StringComparison.OrdinalIgnoreCase)))
				{
					if (dq.PrimaryEntity.DomainType != DomainEntityType.Dictionary
						&& dq.PrimaryEntity.DomainType != DomainEntityType.Entity)
					{
						continue;
					}

					if (dq.PrimaryEntity.IsSystem)
					{
						continue;
					}

					var screenName = dq.PrimaryEntity.Name;
					if (module.ScreenGroups.SelectMany(g => g.Screens).Any(s => string.Equals(s.Name, screenName, StringComparison.OrdinalIgnoreCase))
						|| groupModel.Screens.Any(s => string.Equals(s.Name, screenName, StringComparison.OrdinalIgnoreCase)))
					{
						continue;
					}

					var screenModel = new SolveLix.CodeCruiser.Data.Screens.Screen()
					{
						Name = screenName,
						DisplayName = dq.PrimaryEntity.DisplayName
					};

					// CreateScreenContent chooses the layout, and its result becomes the only
					// child of the new screen's content.
					var content = CreateScreenContent(dq, module);
					screenModel.Content.Children.Add(content);
					groupModel.Screens.Add(screenModel);
				}
			}

			foreach (SolveLix.CodeCruiser.Data.Screens.ScreenGroup group in module.ScreenGroups.ToArray())
			{
				if (group.Screens.Count == 0)
				{
					module.ScreenGroups.Remove(group);
				}
			}
		}

		/// <summary>
		/// Adds one tab per related query, each holding one block with the standard actions. A tab
		/// is added only when its block got at least one property, though actions are created even
		/// for regions that end up unused.
		/// </summary>
		private void CreateTabBlock(SolveLix.CodeCruiser.Data.Screens.TabLayout tabLayout, SolveLix.CodeCruiser.Data.Module module, List<SolveLix.CodeCruiser.Data.DataQueries.DataQuery> subEntities)
		{
			foreach (var subEntity in subEntities)
			{
				// Looks for any details block already inside the tab layout. The first query gets
				// a details block only when there is none; otherwise, and for every later query, a
				// grid is used. When CreateSplitContainerWithTabs has already added the main
				// entity's details tab, the first related query becomes a grid as well.
				bool isPresent = tabLayout.Children.OfType<SolveLix.CodeCruiser.Data.Screens.Tab>()
					.SelectMany(tab => tab.Content.Children)
					.OfType<SolveLix.CodeCruiser.Data.Screens.BlockRegion>()
					.Any(region => region.ScreenBlock is DetailsScreenBlock);

				if (subEntity == subEntities.First() && isPresent == false)
				{
					var subEntityDetailsBlock = new DetailsScreenBlock()
					{
						DataSource = subEntity
					};

					PopulateTabScreenBlock(subEntity, subEntityDetailsBlock);

					var subEntityTab = new SolveLix.CodeCruiser.Data.Screens.Tab();
					subEntityTab.Name = subEntity.PrimaryEntity.Name;
					subEntityTab.Caption = subEntity.PrimaryEntity.DisplayName;

					SolveLix.CodeCruiser.Data.Screens.BlockRegion blockRegion = new SolveLix.CodeCruiser.Data.Screens.BlockRegion()
					{
						ScreenBlock = subEntityDetailsBlock,
					};
					CreateScreenActions(module, subEntity, blockRegion);


					if (subEntityDetailsBlock.Properties.Any())
					{
						subEntityTab.Content.Children.Add(blockRegion);
						tabLayout.Children.Add(subEntityTab);
					}
				}
				else
				{
					var entityScreenBlock = new GridScreenBlock()
					{
						DataSource = subEntity
					};

					PopulateTabScreenBlock(subEntity, entityScreenBlock);

					var subEntityTab = new SolveLix.CodeCruiser.Data.Screens.Tab();
					subEntityTab.Name = subEntity.PrimaryEntity.Name;
					subEntityTab.Caption = subEntity.PrimaryEntity.DisplayName;

					SolveLix.CodeCruiser.Data.Screens.BlockRegion blockRegion = new SolveLix.CodeCruiser.Data.Screens.BlockRegion
					{
						ScreenBlock = entityScreenBlock,
					};
					CreateScreenActions(module, subEntity, blockRegion);

					if (entityScreenBlock.Properties.Any())
					{
						subEntityTab.Content.Children.Add(blockRegion);
						tabLayout.Children.Add(subEntityTab);
					}
				}
			}
		}

		/// <summary>
		/// Non-Entity queries, such as dictionaries, get a grid plus details split when the entity
		/// has any Text-typed field, and a plain grid otherwise. Entity queries get a split with a
		/// grid and a tab layout holding the entity's details and its related queries.
		/// </summary>
		public IScreenItem CreateScreenContent(IDataSource dataQuery, Module module)
		{
			List<SolveLix.CodeCruiser.Data.DataQueries.DataQuery> subEntities;
			if (dataQuery.PrimaryEntity.DomainType != DomainEntityType.Entity)
			{
				bool hasDescription = dataQuery.GetDomainFields().Any(prop => prop.DomainType == DomainFieldType.Text);
				int number = dataQuery.GetDomainFields().Count(prop => prop.DomainType == DomainFieldType.Text);
				if (hasDescription || number > 5)
				{
					return CreateSplitContainerBlock(new SolveLix.CodeCruiser.Data.Screens.SplitContainer(), dataQuery, module, hasDescription);
				}

				return CreateGridBlock(new GridScreenBlock(), module, dataQuery);
			}

			// Related queries are picked from every query in the module with IsRelatedDetailQuery,
			// in module order. That order decides which one may become a details tab.
			subEntities = module.DataQueries.Where(o => IsRelatedDetailQuery(dataQuery, o)).ToList();

			return CreateSplitContainerWithTabs(dataQuery, module, subEntities);
		}

		/// <summary>
		/// Does nothing unless the item is a BlockRegion. Any action already named Create, Edit,
		/// Delete or Refresh in any casing is removed first, so calling this again replaces the
		/// standard set instead of doubling it. The new actions are appended in the order Create,
		/// Edit, Delete, Refresh.
		/// </summary>
		public void CreateScreenActions(Module module, IDataSource dataQuery, IScreenItem screenItem)
		{
			if (screenItem is not SolveLix.CodeCruiser.Data.Screens.BlockRegion blockRegion)
			{
				return;
			}

			ClearStandardScreenActions(blockRegion);

			// Both wizard actions look up the wizard named exactly as the entity plus Wizard,
			// case-sensitively. With no such wizard the property is null. The Create action gets
			// no display name here.
			var createAction = new SolveLix.CodeCruiser.Data.Actions.WizardAction(ActionType.WizardCreateNew)
			{
				Name = "Create",
				Wizard = module.Wizards.FirstOrDefault(w => w.Name == dataQuery.PrimaryEntity.Name + "Wizard")
			};
			var refreshAction = new SolveLix.CodeCruiser.Data.Actions.RefreshAction
			{
				Name = "Refresh",
				DisplayName = "Refresh",
			};
			var editAction = new SolveLix.CodeCruiser.Data.Actions.WizardAction(ActionType.WizardEdit)
			{
				Name = "Edit",
				DisplayName = "Edit",
				Wizard = module.Wizards.FirstOrDefault(w => w.Name == dataQuery.PrimaryEntity.Name + "Wizard")
			};
			var deleteAction = new SolveLix.CodeCruiser.Data.Actions.DeleteEntityAction
			{
				Name = "Delete",
				DisplayName = "Delete",
				Entity = dataQuery.PrimaryEntity
			};

			screenItem.Actions.Add(createAction);
			screenItem.Actions.Add(editAction);
			screenItem.Actions.Add(deleteAction);
			screenItem.Actions.Add(refreshAction);

			// Runs last, once all four actions are in the region's list.
			ScreenCrudActionAuthoring.WireBlockRegionCrudActionInputs(module, blockRegion);
		}

		private static void ClearStandardScreenActions(SolveLix.CodeCruiser.Data.Screens.BlockRegion blockRegion)
		{
			foreach (SolveLix.CodeCruiser.Data.Contracts.Actions.IActionItem action in blockRegion.Actions.ToArray())
			{
				if (IsStandardGeneratedAction(action?.Name))
				{
					blockRegion.Actions.Remove(action!);
				}
			}
		}

		/// <summary>
		/// A null name matches none of the four, so unnamed actions are never removed.
		/// </summary>
		private static bool IsStandardGeneratedAction(string? name)
		{
			return string.Equals(name, "Create", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(name, "Edit", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(name, "Delete", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(name, "Refresh", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Two queries are related when they share a primary entity, or when either data object
		/// lists a relation whose parent or child is the other entity. Entities that are not
		/// DataObject instances count as related only when they are the same object.
		/// </summary>
		private static bool IsRelatedSubEntityQuery(IDataSource dataQuery, DataQuery subEntityQuery)
		{
			var primaryEntity = dataQuery.PrimaryEntity;
			var subEntity = subEntityQuery.PrimaryEntity;

			if (primaryEntity is null || subEntity is null)
			{
				return false;
			}

			if (primaryEntity == subEntity)
			{
				return true;
			}

			if (primaryEntity is not DataObject primaryDataObject || subEntity is not DataObject subEntityDataObject)
			{
				return false;
			}

			return primaryDataObject.Relations.Any(relation =>
				   relation.ChildEntity == subEntity ||
				   relation.ParentEntity == subEntity)
			   || subEntityDataObject.Relations.Any(relation =>
				   relation.ChildEntity == primaryEntity ||
				   relation.ParentEntity == primaryEntity);
		}

		/// <summary>
		/// A query qualifies in one of two ways. Either its domain type is SubEntity and it relates
		/// to the main query in any direction, or its own data object declares a relation with the
		/// main entity as parent and itself as child. With Order as main, an OrderLine query
		/// qualifies if OrderLine's Relations hold Parent Order and Child OrderLine; a relation
		/// declared only on Order does not count for the second rule.
		/// </summary>
		private static bool IsRelatedDetailQuery(IDataSource dataQuery, DataQuery detailQuery)
		{
			if(detailQuery.DomainType == DomainEntityType.SubEntity && IsRelatedSubEntityQuery(dataQuery, detailQuery))
			{
				return true;
			}
			
			var primaryEntity = dataQuery.PrimaryEntity;
			var detailEntity = detailQuery.PrimaryEntity;

			if (primaryEntity is null || detailEntity is null || primaryEntity == detailEntity || primaryEntity is not DataObject || detailEntity is not DataObject detailDataObject)
			{
				return false;
			}

			return detailDataObject.Relations.Any(relation =>
				relation.ParentEntity == primaryEntity &&
				relation.ChildEntity == detailEntity);
		}

		/// <summary>
		/// Sets up a vertical split with Panel2 collapsing and a PanelsRatio of 0.4. The main
		/// query's grid goes in Panel1 and the tab layout in Panel2. The first tab holds the main
		/// entity's details block, followed by one tab per related query.
		/// </summary>
		private IScreenItem CreateSplitContainerWithTabs(IDataSource dataQuery, Module module, List<DataQuery> subEntities)
		{
			var hasDescription = dataQuery.GetDomainFields().Any(prop => prop.DomainType == DomainFieldType.Text);

			var splitContainerBlock = new SolveLix.CodeCruiser.Data.Screens.SplitContainer
			{
				Orientation = SplitContainerOrientation.Vertical,
				CollapsingPanel = SplitContainerPanel.Panel2,
				PanelsRatio = 0.4
			};

			var primaryTabLayout = new SolveLix.CodeCruiser.Data.Screens.TabLayout();

			var mainEntityDetailsBlock = new DetailsScreenBlock()
			{
				DataSource = dataQuery
			};

			var primaryScreenBlock = new GridScreenBlock
			{
				DataSource = dataQuery
			};

			PopulatePrimaryScreenBlock(dataQuery, primaryScreenBlock, hasDescription);
			PopulateDetailsScreenBlock(dataQuery, mainEntityDetailsBlock, hasDescription);
			RestoreStandardLayoutForDetailsScreenBlock(mainEntityDetailsBlock);

			var subEntityTab = new SolveLix.CodeCruiser.Data.Screens.Tab();
			subEntityTab.Name = dataQuery.PrimaryEntity.Name;
			subEntityTab.Caption = dataQuery.PrimaryEntity.DisplayName;
			SolveLix.CodeCruiser.Data.Screens.BlockRegion blockRegion = new SolveLix.CodeCruiser.Data.Screens.BlockRegion()
			{
				ScreenBlock = mainEntityDetailsBlock
			};
			// Actions are created for the details region even when it ends up hidden. The tab
			// holding it is added only if the block has properties.
			CreateScreenActions(module, dataQuery, blockRegion);

			subEntityTab.Content.Children.Add(blockRegion);
			if (mainEntityDetailsBlock.Properties.Any())
			{
				primaryTabLayout.Children.Add(subEntityTab);
			}

			CreateTabBlock(primaryTabLayout, module, subEntities);

			// The panels are whatever SplitPanel children the new container already holds. A panel
			// of any other SplitPanel type throws ArgumentOutOfRangeException.
			foreach (var panel in splitContainerBlock.Children.OfType<SolveLix.CodeCruiser.Data.Screens.SplitPanel>())
			{
				SolveLix.CodeCruiser.Data.Screens.ScreenItem screenItem =
					panel switch
					{
						SolveLix.CodeCruiser.Data.Screens.SplitPanel1 => new SolveLix.CodeCruiser.Data.Screens.BlockRegion()
						{
							ScreenBlock = primaryScreenBlock
						},
						SolveLix.CodeCruiser.Data.Screens.SplitPanel2 => primaryTabLayout,
						_ => throw new ArgumentOutOfRangeException()
					};

				// Only the grid region gets actions here; the tab layout's regions got theirs when
				// each tab was built.
				if (screenItem is SolveLix.CodeCruiser.Data.Screens.BlockRegion primaryBlock)
				{
					CreateScreenActions(module, dataQuery, primaryBlock);
				}

				panel.Content.Children.Add(screenItem);
			}

			return splitContainerBlock;
		}

		/// <summary>
		/// Unlike the other grid builders, this one reads dataQuery.Fields instead of the domain
		/// fields. It keeps every field whose name has no Id word part, with no column limit.
		/// </summary>
		private IScreenItem CreateGridBlock(GridScreenBlock block, Module module, IDataSource dataQuery)
		{
			block.DataSource = dataQuery;

			block.HasQuickFilter = true;
			block.HasInlineEdit = true;

			foreach (var property in dataQuery.Fields)
			{
				if (IsIdFieldName(property.Name))
				{
					continue;
				}

				block.Properties.Add(new GridScreenBlockProperty
				{
					EntityProperty = property
				});
			}

			var blockRegion = new SolveLix.CodeCruiser.Data.Screens.BlockRegion()
			{
				ScreenBlock = block,
			};
			CreateScreenActions(module, dataQuery, blockRegion);

			return blockRegion;
		}

		/// <summary>
		/// An entity of Unknown domain type returns the container as passed, with nothing added.
		/// Otherwise Panel1 gets a grid and Panel2 a details block over the same query, each with
		/// the standard actions. The split is then set vertical, collapsing Panel2, with a
		/// PanelsRatio of 0.5.
		/// </summary>
		private IScreenItem CreateSplitContainerBlock(SolveLix.CodeCruiser.Data.Screens.SplitContainer splitContainer, IDataSource dataQuery, Module module, bool hasSecondary)
		{
			if (dataQuery.PrimaryEntity.DomainType == DomainEntityType.Unknown)
			{
				return splitContainer;
			}

			var gridBlock = new GridScreenBlock
			{
				DataSource = dataQuery
			};

			var detailsBlock = new DetailsScreenBlock
			{
				DataSource = dataQuery
			};

			PopulatePrimaryScreenBlock(dataQuery, gridBlock, hasSecondary);
			PopulateDetailsScreenBlock(dataQuery, detailsBlock, hasSecondary);

			foreach (var panel in splitContainer.Children.OfType<SolveLix.CodeCruiser.Data.Screens.SplitPanel>())
			{
				SolveLix.CodeCruiser.Data.Screens.BlockRegion screenItem =
					panel switch
					{
						SolveLix.CodeCruiser.Data.Screens.SplitPanel1 => new SolveLix.CodeCruiser.Data.Screens.BlockRegion()
						{
							ScreenBlock = gridBlock,
						},
						SolveLix.CodeCruiser.Data.Screens.SplitPanel2 => new SolveLix.CodeCruiser.Data.Screens.BlockRegion()
						{
							ScreenBlock = detailsBlock,
						},
						_ => throw new ArgumentOutOfRangeException()
					};
				CreateScreenActions(module, dataQuery, screenItem);

				panel.Content.Children.Add(screenItem);
			}

			splitContainer.Orientation = SplitContainerOrientation.Vertical;
			splitContainer.CollapsingPanel = SplitContainerPanel.Panel2;
			splitContainer.PanelsRatio = 0.5;

			return splitContainer;
		}


		/// <summary>
		/// The grid takes up to 12 columns: text and numeric fields first, in field order, then
		/// large-text fields until the limit. Fields with an "Id" word part in their name never appear.
		/// </summary>
		private static void PopulatePrimaryScreenBlock(IDataSource dataQuery, GridScreenBlock primaryScreenBlock, bool hasSecondary)
		{
			primaryScreenBlock.HasQuickFilter = true;
			primaryScreenBlock.HasInlineEdit = true;
			var includedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			var added = 0;

			foreach (IDomainEntityField prop in dataQuery.GetDomainFields())
			{
				if (IsIdFieldName(prop.Name))
				{
					continue;
				}

				// First pass: Text and Number fields are taken in order until twelve have been
				// added. With 15 such fields, the first 12 become columns and the last three are
				// left out.
				if ((prop.DomainType == DomainFieldType.Text || prop.DomainType == DomainFieldType.Number) && added < 12)
				{
					primaryScreenBlock.Properties.Add(new GridScreenBlockProperty
					{
						EntityProperty = prop
					});
					includedNames.Add(prop.Name);
					added++;
				}
			}

			// The second pass adds only Text fields whose names the first pass did not record.
			// includedNames.Add returning false keeps any field from appearing twice, and the pass
			// stops as soon as twelve columns exist.
			foreach (IDomainEntityField prop in dataQuery.GetDomainFields())
			{
				if (IsIdFieldName(prop.Name))
				{
					continue;
				}

				if (added >= 12)
				{
					break;
				}

				if (prop.DomainType == DomainFieldType.Text && includedNames.Add(prop.Name))
				{
					primaryScreenBlock.Properties.Add(new GridScreenBlockProperty
					{
						EntityProperty = prop
					});
					added++;
				}
			}
		}

		/// <summary>
		/// Leaves out the first five Text or Number fields and adds the rest, each with a
		/// stand-alone label. The five are chosen before the Id filter, so an Id-like field near
		/// the start still uses up a slot. With fields Id, Name, Code, Price, Qty, Notes and
		/// Weight, all Text or Number, the block gets only Notes and Weight.
		/// </summary>
		public void PopulateDetailsScreenBlock(IDataSource dataQuery, DetailsScreenBlock detailsScreenBlock, bool hasSecondary)
		{
			detailsScreenBlock.HasInlineEdit = true;
			var includedNames = new HashSet<string>(
				dataQuery.GetDomainFields()
					.Where(p => p.DomainType is DomainFieldType.Text or DomainFieldType.Number)
					.Take(5)
					.Select(p => p.Name));

			foreach (IDomainEntityField prop in dataQuery.GetDomainFields())
			{
				if (IsIdFieldName(prop.Name) || includedNames.Contains(prop.Name))
				{
					continue;
				}

				switch (prop.DomainType)
				{
					// Any field whose domain type is neither Text nor Number throws
					// ArgumentOutOfRangeException. The block can therefore only be built for
					// queries whose remaining fields are all Text or Number.
					case DomainFieldType.Text or DomainFieldType.Number:
						{
							var blockProperty = new DetailsScreenBlockProperty
							{
								EntityProperty = prop,
								Appearance = new ControlLabelStandAloneAppearance(),
							};
							detailsScreenBlock.Properties.Add(blockProperty);
						}
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}

			}

			// Layout is applied after all properties are in, because rows are sized to the
			// property count.
			RestoreStandardLayoutForDetailsScreenBlock(detailsScreenBlock);
		}

		/// <summary>
		/// Adds every domain field without an Id-like name as a column, with quick filter and
		/// inline edit turned on. Unlike the primary grid, it has no limit of twelve.
		/// </summary>
		public void PopulateTabScreenBlock(IDataSource dataQuery, GridScreenBlock tabGridScreenBlock)
		{
			tabGridScreenBlock.HasQuickFilter = true;
			tabGridScreenBlock.HasInlineEdit = true;
			foreach (IDomainEntityField prop in dataQuery.GetDomainFields())
			{
				if (IsIdFieldName(prop.Name))
				{
					continue;
				}
				tabGridScreenBlock.Properties.Add(new GridScreenBlockProperty
				{
					EntityProperty = prop
				});
			}
		}

		/// <summary>
		/// Every domain field without an Id-like name becomes a property, whatever its domain type,
		/// each with a stand-alone label. The standard two-column layout then places one property
		/// per row.
		/// </summary>
		public void PopulateTabScreenBlock(IDataSource dataQuery, DetailsScreenBlock tabDetailsScreenBlock)
		{
			tabDetailsScreenBlock.HasInlineEdit = true;
			foreach (IDomainEntityField prop in dataQuery.GetDomainFields())
			{
				if (IsIdFieldName(prop.Name))
				{
					continue;
				}

				var blockProperty = new DetailsScreenBlockProperty
				{
					EntityProperty = prop,
					Appearance = new ControlLabelStandAloneAppearance(),
				};
				tabDetailsScreenBlock.Properties.Add(blockProperty);
			}

			RestoreStandardLayoutForDetailsScreenBlock(tabDetailsScreenBlock);
		}

		/// <summary>
		/// Sets a bar chart and a display name made of the entity's display name plus " chart", or
		/// " dashboard" for a DashboardScreenBlock. Without a category field it stops there and
		/// adds no series. Series are appended to whatever the block already holds.
		/// </summary>
		private static void PopulateGeneratedChartScreenBlock(IDataSource dataQuery, SolveLix.CodeCruiser.Data.ScreenBlocks.IChartLikeScreenBlock chartBlock, IDataTypeManager typeManager)
		{
			const SolveLix.CodeCruiser.Data.ScreenBlocks.ChartTypes defaultChartType = SolveLix.CodeCruiser.Data.ScreenBlocks.ChartTypes.Bar;
			chartBlock.ChartType = defaultChartType;

			string suffix = chartBlock is DashboardScreenBlock ? " dashboard" : " chart";
			chartBlock.DisplayName = dataQuery.PrimaryEntity.DisplayName + suffix;

			IEntityField? category = ResolveGeneratedChartCategoryField(dataQuery, typeManager);
			if (category is null)
			{
				return;
			}

			chartBlock.CategorySeries.EntityProperty = CanonicalizeDataSourceField(dataQuery, category);

			// Candidates are at most four numeric fields. One with no matching field in the source
			// is skipped, so fewer than four series can result.
			foreach (IEntityField candidate in ResolveGeneratedChartSeriesFields(dataQuery, category, typeManager))
			{
				IEntityField? seriesField = CanonicalizeDataSourceField(dataQuery, candidate);
				if (seriesField is not null)
				{
					chartBlock.Series.Add(new ChartScreenBlockSeries
					{
						EntityProperty = seriesField,
					});
				}
			}
		}

		/// <summary>
		/// Series and category are cleared before regenerating, so the repair path always starts
		/// from an empty chart.
		/// </summary>
		private static void ResetAndPopulateGeneratedChartScreenBlock(IDataSource dataQuery, SolveLix.CodeCruiser.Data.ScreenBlocks.IChartLikeScreenBlock chartBlock, IDataTypeManager typeManager)
		{
			chartBlock.Series.Clear();
			chartBlock.CategorySeries.EntityProperty = null;
			PopulateGeneratedChartScreenBlock(dataQuery, chartBlock, typeManager);
		}

		/// <summary>
		/// Returns the first field in dataSource.Fields that matches the given one under
		/// CandidateFieldMatchesBound, so bindings point at the source's own field objects. A null
		/// input or no match gives null.
		/// </summary>
		private static IEntityField? CanonicalizeDataSourceField(IDataSource dataSource, IEntityField? bound)
		{
			if (bound is null)
			{
				return null;
			}

			foreach (IEntityField candidate in dataSource.Fields)
			{
				if (CandidateFieldMatchesBound(candidate, bound))
				{
					return candidate;
				}
			}

			return null;
		}

		/// <summary>
		/// Rules are tried in order: the same object; the same leaf object, where a path property's
		/// leaf is its DataObjectProperty; equal Guids on the leaves; leaf names equal ignoring
		/// case. The same Guid and name checks then run on the fields themselves.
		/// </summary>
		private static bool CandidateFieldMatchesBound(IEntityField candidate, IEntityField bound)
		{
			if (ReferenceEquals(candidate, bound))
			{
				return true;
			}

			IEntityField candidateLeaf = GetLeafOrSelf(candidate);
			IEntityField boundLeaf = GetLeafOrSelf(bound);

			if (candidateLeaf is not null && boundLeaf is not null)
			{
				if (ReferenceEquals(candidateLeaf, boundLeaf))
				{
					return true;
				}

				// Guids count only when both are non-empty. Two fields whose Guids are both empty
				// fall through to the name comparison.
				if (candidateLeaf is SolveLix.CodeCruiser.Data.Common.EntityField candidateOwned
					&& boundLeaf is SolveLix.CodeCruiser.Data.Common.EntityField boundOwned
					&& candidateOwned.Guid != Guid.Empty
					&& boundOwned.Guid != Guid.Empty
					&& candidateOwned.Guid == boundOwned.Guid)
				{
					return true;
				}

				// Names are compared ignoring case, so two distinct fields from different entities
				// match when their leaf names agree, for example two fields both named Total.
				if (string.Equals(candidateLeaf.Name, boundLeaf.Name, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}

			if (candidate is SolveLix.CodeCruiser.Data.Common.EntityField candidateField
				&& bound is SolveLix.CodeCruiser.Data.Common.EntityField boundField
				&& candidateField.Guid != Guid.Empty
				&& boundField.Guid != Guid.Empty
				&& candidateField.Guid == boundField.Guid)
			{
				return true;
			}

			return string.Equals(candidate.Name, bound.Name, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// A path property resolves to its DataObjectProperty when it has one. Any other field, or
		/// a path property without one, is returned as it is.
		/// </summary>
		private static IEntityField GetLeafOrSelf(IEntityField field)
		{
			return field is SolveLix.CodeCruiser.Data.DataQueries.PathDataQueryProperty pathProperty
				? pathProperty.DataObjectProperty ?? field
				: field;
		}

		/// <summary>
		/// Order of preference: the first numeric non-binary field, then the first date or time
		/// field, then the first string field, then any non-binary field. Fields with an "Id" word
		/// part in their name are ignored unless nothing else is left.
		/// </summary>
		private static IEntityField? ResolveGeneratedChartCategoryField(
			IDataSource dataQuery,
			IDataTypeManager typeManager)
		{
			// Id-like fields are dropped unless that would leave nothing, in which case all domain
			// fields are used.
			var properties = dataQuery.GetDomainFields()
				.Where(p => !IsIdFieldName(p.Name))
				.ToList();
			if (properties.Count == 0)
			{
				properties = dataQuery.GetDomainFields().ToList();
			}

			// Only the first Number-typed field is looked at. If it is a byte array, the search
			// moves on to date and time fields rather than trying later numbers.
			var preferredCategory = properties.FirstOrDefault(p => p.DomainType == DomainFieldType.Number);
			if (preferredCategory is not null && !IsChartBinaryField(preferredCategory, typeManager))
			{
				return preferredCategory;
			}

			foreach (IEntityField property in properties)
			{
				if (IsChartBinaryField(property, typeManager))
				{
					continue;
				}

				if (IsChartDateTimeField(property, typeManager))
				{
					return property;
				}
			}

			foreach (IEntityField property in properties)
			{
				if (IsChartBinaryField(property, typeManager))
				{
					continue;
				}

				// A field whose CLR type cannot be resolved yields null here, so it is never
				// chosen as a string field.
				Type? clrType = property.GetDataType(typeManager).GetClrDataType()?.ClrType;
				Type? underlying = clrType is null ? null : Nullable.GetUnderlyingType(clrType) ?? clrType;
				if (underlying == typeof(string))
				{
					return property;
				}
			}

			return properties.FirstOrDefault(f => !IsChartBinaryField(f, typeManager));
		}

		/// <summary>
		/// At most four series, never the category field itself and never a field with an "Id"
		/// word part in its name.
		/// </summary>
		private static IEnumerable<IEntityField> ResolveGeneratedChartSeriesFields(
			IDataSource dataQuery,
			IEntityField category,
			IDataTypeManager typeManager)
		{
			// The result is lazy, so the filters run only when the caller enumerates it. Take(4)
			// counts matches before the caller canonicalizes them.
			return dataQuery.GetDomainFields()
				.Where(p => !ReferenceEquals(p, category))
				.Where(p => !IsIdFieldName(p.Name))
				.Where(p => IsChartNumericValueField(p, typeManager))
				.Take(4);
		}

		/// <summary>
		/// A field is binary when its data type Guid equals DataTypeGuids.ByteArray. Every chart
		/// check treats such a field as unusable.
		/// </summary>
		private static bool IsChartBinaryField(IEntityField field, IDataTypeManager typeManager)
		{
			return field.GetDataType(typeManager).Guid == DataTypeGuids.ByteArray;
		}

		/// <summary>
		/// Nullable wrappers are unwrapped, so DateTime? and DateTimeOffset? count too. A field
		/// with no resolved CLR type is not a date.
		/// </summary>
		private static bool IsChartDateTimeField(IEntityField field, IDataTypeManager typeManager)
		{
			Type? clrType = field.GetDataType(typeManager).GetClrDataType()?.ClrType;
			if (clrType is null)
			{
				return false;
			}

			Type underlying = Nullable.GetUnderlyingType(clrType) ?? clrType;
			return underlying == typeof(DateTime) || underlying == typeof(DateTimeOffset);
		}

		/// <summary>
		/// A field whose CLR type cannot be resolved is accepted as numeric, unlike in the date
		/// check. Otherwise, after unwrapping Nullable, only the eleven built-in integer,
		/// floating-point and decimal types count; any other type, such as an enum, does not. For
		/// example, int? unwraps to int and passes.
		/// </summary>
		private static bool IsChartNumericValueField(IEntityField field, IDataTypeManager typeManager)
		{
			DataTypeHandle dataType = field.GetDataType(typeManager);
			if (dataType.Guid == DataTypeGuids.ByteArray)
			{
				return false;
			}

			ClrDataType? clrDataType = dataType.GetClrDataType();
			if (clrDataType?.ClrType is null)
			{
				return true;
			}

			Type? underlying = Nullable.GetUnderlyingType(clrDataType.ClrType) ?? clrDataType.ClrType;
			if (underlying == typeof(bool)
				|| underlying == typeof(char)
				|| underlying == typeof(string)
				|| underlying == typeof(DateTime)
				|| underlying == typeof(DateTimeOffset)
				|| underlying == typeof(TimeSpan)
				|| underlying == typeof(Guid))
			{
				return false;
			}

			return underlying == typeof(byte)
				|| underlying == typeof(sbyte)
				|| underlying == typeof(short)
				|| underlying == typeof(ushort)
				|| underlying == typeof(int)
				|| underlying == typeof(uint)
				|| underlying == typeof(long)
				|| underlying == typeof(ulong)
				|| underlying == typeof(float)
				|| underlying == typeof(double)
				|| underlying == typeof(decimal);
		}

		/// <summary>
		/// Forces exactly two columns, a fixed 170 column for labels and a proportional 100 column
		/// for controls, and exactly one row per property. Extra columns or rows are cut from the
		/// end, and missing rows are added as fixed 27. Kept rows keep their sizes, so three
		/// properties with five rows leave the first three rows unchanged.
		/// </summary>
		public void RestoreStandardLayoutForDetailsScreenBlock(DetailsScreenBlock detailsScreenBlock)
		{
			if (detailsScreenBlock == null)
			{
				throw new ArgumentNullException(nameof(detailsScreenBlock));
			}

			// Convert one-column templates to the standard two-column layout and collapse
			// any unexpected extra columns back to the same shape.
			while (detailsScreenBlock.Columns.Count > 2)
			{
				detailsScreenBlock.Columns.RemoveAt(detailsScreenBlock.Columns.Count - 1);
			}

			while (detailsScreenBlock.Columns.Count < 2)
			{
				detailsScreenBlock.Columns.Add(new SolveLix.Common.Data.Dimension { Value = 0, Unit = SolveLix.Common.Data.DimensionUnit.Fixed });
			}

			detailsScreenBlock.Columns[0].Value = 170;
			detailsScreenBlock.Columns[0].Unit = SolveLix.Common.Data.DimensionUnit.Fixed;

			detailsScreenBlock.Columns[1].Value = 100;
			detailsScreenBlock.Columns[1].Unit = SolveLix.Common.Data.DimensionUnit.Proportional;

			while (detailsScreenBlock.Rows.Count > detailsScreenBlock.Properties.Count)
			{
				detailsScreenBlock.Rows.RemoveAt(detailsScreenBlock.Rows.Count - 1);
			}

			while (detailsScreenBlock.Rows.Count < detailsScreenBlock.Properties.Count)
			{
				detailsScreenBlock.Rows.Add(new SolveLix.Common.Data.Dimension { Value = 27, Unit = SolveLix.Common.Data.DimensionUnit.Fixed });
			}

			// Each property is placed on the row matching its index, so reordering Properties
			// reorders the layout.
			DetailsScreenBlockProperty[] properties = detailsScreenBlock.Properties.ToArray();
			for (int row = 0; row < properties.Length; row++)
			{
				ResetPropertyLayout(properties[row], row);
			}
		}

		/// <summary>
		/// A property without an appearance gets a stand-alone one. With LabelOnTop the control
		/// spans both columns of its row; otherwise the label sits in column 0 and the control in
		/// column 1. The casts expect the appearance type to fit LabelOnTop and throw
		/// InvalidCastException when it does not.
		/// </summary>
		private static void ResetPropertyLayout(DetailsScreenBlockProperty property, int row)
		{
			property.Appearance ??= new ControlLabelStandAloneAppearance();

			if (property.LabelOnTop)
			{
				var appearance = (ControlLabelOnTopAppearance)property.Appearance;
				appearance.Grid.Column = 0;
				appearance.Grid.ColumnSpan = 2;
				appearance.Grid.Row = row;
				appearance.Grid.RowSpan = 1;
				return;
			}

			var standAloneAppearance = (ControlLabelStandAloneAppearance)property.Appearance;

			standAloneAppearance.Label.Grid.Column = 0;
			standAloneAppearance.Label.Grid.ColumnSpan = 1;
			standAloneAppearance.Label.Grid.Row = row;
			standAloneAppearance.Label.Grid.RowSpan = 1;

			standAloneAppearance.Control.Grid.Column = 1;
			standAloneAppearance.Control.Grid.ColumnSpan = 1;
			standAloneAppearance.Control.Grid.Row = row;
			standAloneAppearance.Control.Grid.RowSpan = 1;
		}

		/// <summary>
		/// Builds one combo box control for each field that looks like a foreign key, meaning its
		/// name has an Id word part but is not exactly Id. The target is guessed from the name
		/// among data objects whose names do not start with Sys in any casing. A field with no
		/// target found gets no control.
		/// </summary>
		private List<SolveLix.CodeCruiser.Data.Wizards.PropertyControl> CreateComboBoxWizardPage(IControlSetHolder controlSetHolder, IControlPropertiesService controlPropertiesService, IDataTypeManager typeManager, List<IDataObject> allDataObjects, IDataObject currentDataObject)
		{
			var foreignKeyProperties = new List<PropertyControl>();

			// Find properties that look like foreign keys ("Id" as a word part, other than "Id" itself)
			var editableProperties = currentDataObject.GetDomainFields().Where(p =>
			{
				string name = p.Name ?? string.Empty;
				if (name.Equals("Id", StringComparison.OrdinalIgnoreCase))
				{
					return false;
				}

				return IsIdFieldName(name);
			}).ToList();
			if (editableProperties.Count == 0)
			{
				return foreignKeyProperties;
			}

			// Collect the available entities for resolution
			var availableEntities = allDataObjects
				.Where(d => d != null && d.Name != null && !d.Name.StartsWith("Sys", StringComparison.OrdinalIgnoreCase))
				.ToList();

			foreach (var property in editableProperties)
			{
				// Extract entity name from property (e.g., "CartId" -> "Cart")
				var entityKey = ExtractEntityKey(property.Name);
				if (string.IsNullOrWhiteSpace(entityKey))
				{
					continue;
				}

				// Resolve target entity: exact match first, then prefix/suffix, then contained
				var targetEntity = ResolveTargetEntity(availableEntities, entityKey);
				if (targetEntity == null)
				{
					continue;
				}

				// Create a combobox control for this relationship
				var comboboxPage = controlSetHolder.CreateComboBoxWizardProperty(controlPropertiesService, property, typeManager, targetEntity);
				foreignKeyProperties.Add(comboboxPage);
			}

			return foreignKeyProperties;
		}

		/// <summary>
		/// True when "Id" stands as a word part of the name, in any case, as in "Id", "CustomerId",
		/// "customer_id" or "IdCard"; the letters inside "Width", "Valid" or "Identity" do not count.
		/// </summary>
		public static bool IsIdFieldName(string name)
		{
			for (var i = name.IndexOf("Id", StringComparison.OrdinalIgnoreCase); i >= 0; i = name.IndexOf("Id", i + 1, StringComparison.OrdinalIgnoreCase))
			{
				if ((i == 0 || !char.IsLetter(name[i - 1]) || char.IsUpper(name[i]) && !char.IsUpper(name[i - 1]))
					&& (i + 2 == name.Length || !char.IsLower(name[i + 2])))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// A trailing Id is cut first. Otherwise the text before the last Id found past the first
		/// character is kept, and an Id found only at the start is removed wherever it occurs.
		/// IdCard gives Card, and customer_id gives customer_ with the underscore kept.
		/// </summary>
		private static string ExtractEntityKey(string propertyName)
		{
			if (string.IsNullOrWhiteSpace(propertyName))
			{
				return string.Empty;
			}

			// Remove trailing "Id" (e.g., "CartId" -> "Cart", "BillingAddressId" -> "BillingAddress")
			if (propertyName.EndsWith("Id", StringComparison.OrdinalIgnoreCase))
			{
				return propertyName.Substring(0, propertyName.Length - 2);
			}

			// Remove embedded "Id" (e.g., "SomeIdField" -> "Some")
			var idIndex = propertyName.LastIndexOf("Id", StringComparison.OrdinalIgnoreCase);
			if (idIndex > 0)
			{
				return propertyName.Substring(0, idIndex);
			}

			return RemoveIgnoreCase(propertyName, "Id");
		}

		/// <summary>
		/// Removes all case-insensitive occurrences of a substring from a string.
		/// </summary>
		private static string RemoveIgnoreCase(string source, string value)
		{
			if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(value))
			{
				return source;
			}

			// Searching again from the start after each removal also removes occurrences created
			// by the join: IIdd loses one Id to become Id, and then that too, leaving an empty
			// string.
			int index = source.IndexOf(value, StringComparison.OrdinalIgnoreCase);
			while (index >= 0)
			{
				source = source.Remove(index, value.Length);
				index = source.IndexOf(value, StringComparison.OrdinalIgnoreCase);
			}

			return source;
		}

		/// <summary>
		/// Only the highest score wins. Ties go to the shorter name, and equal lengths keep the
		/// earlier candidate. With no candidate scoring, null is returned. For key Cart,
		/// ShoppingCart and CartItem both score 2, and CartItem wins as the shorter name.
		/// </summary>
		private static IDataObject ResolveTargetEntity(IEnumerable<IDataObject> candidates, string key)
		{
			string lowered = key.ToLowerInvariant();
			IDataObject? bestMatch = null;
			int bestScore = 0;
			int bestNameLength = int.MaxValue;

			foreach (IDataObject candidate in candidates)
			{
				string? candidateName = candidate.Name;
				string? candidateNameLowered = candidateName?.ToLowerInvariant() ?? string.Empty;
				int score = 0;

				// Exact match
				if (candidateNameLowered == lowered)
				{
					score = 3;
				}
				// Ends or starts with key (e.g., "BillingAddress" ends with "Address")
				else if (candidateNameLowered.EndsWith(lowered) || candidateNameLowered.StartsWith(lowered))
				{
					score = 2;
				}
				// Contains key
				else if (candidateNameLowered.Contains(lowered))
				{
					score = 1;
				}

				if (score > 0)
				{
					if (score > bestScore || (score == bestScore && (candidateName?.Length ?? 0) < bestNameLength))
					{
						bestMatch = candidate;
						bestScore = score;
						bestNameLength = candidateName?.Length ?? 0;
					}
				}
			}

			return bestMatch;
		}
	}
}
