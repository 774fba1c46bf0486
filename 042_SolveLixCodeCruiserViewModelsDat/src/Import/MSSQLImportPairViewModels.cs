/*
 * Turns compared MSSQL object pairs into rows of the import pages.
 * MSSQLImportPairViewModelConverter picks the row class by the runtime type of the pair's source,
 * or of its target when there is no source. Each row then supplies an image key and a resource
 * property name for its object. The shared base turns these into a full image name in the MSSQL
 * group and a localized StringResource. The two overview classes add grid columns whose second
 * argument names a row property: Schema, TableName or ReferenceTableName.
 */
using System;
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.CodeCruiser.ViewModels.Database.MSSQL.Properties;
using SolveLix.Common.Resources;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MSSQL;
using SolveLix.Database.MSSQL.Objects;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.ViewModels.Database.MSSQL.Import
{
	/// <summary>
	/// Base of the MSSQL import rows: images of the "db-mssql" group, names from this part's Resources.
	/// </summary>
	public abstract class MSSQLImportPairViewModel<T> : DatabaseImportPairViewModel<T> where T : class, IDatabaseObject
	{
		protected MSSQLImportPairViewModel(ImportPairViewModel parent, IImportPair pair)
			: base(parent, pair)
		{
		}

		/// <summary>
		/// Must return the name of a property of the MSSQL Resources class, since GetImageGroupName
		/// looks it up there; the overrides use nameof, so a renamed resource breaks the build.
		/// </summary>
		protected abstract string GetImageResName(T obj);

		/// <summary>
		/// Sealed so that rows give only the short key from GetImage;
		/// MSSQLViewModelManager.ImageGroup adds the group to it.
		/// </summary>
		protected sealed override string GetImageLink(string imageName) => MSSQLViewModelManager.ImageGroup.GetFullName(imageName);

		protected sealed override StringResource GetImageGroupName(T obj) => new StringResource(typeof(Resources), GetImageResName(obj));
	}

	internal sealed class MSSQLFieldImportPairViewModel : MSSQLImportPairViewModel<MSSQLField>
	{
		public MSSQLFieldImportPairViewModel(ImportPairViewModel parent, IImportPair pair) : base(parent, pair)
		{
		}

		/// <summary>
		/// Identity and Computed columns get their own icons, and any other field type falls back
		/// to "column"; GetImageResName mirrors these three cases, so change both together.
		/// </summary>
		protected override string GetImage(MSSQLField obj) => obj.Settings.Type switch
		{
			MSSQLFieldType.Identity => "column-identity",
			MSSQLFieldType.Computed => "column-computed",
			_ => "column"
		};

		protected override string GetImageResName(MSSQLField obj) => obj.Settings.Type switch
		{
			MSSQLFieldType.Identity => nameof(Resources.ColumnIdentity),
			MSSQLFieldType.Computed => nameof(Resources.ColumnComputed),
			_ => nameof(Resources.Column)
		};
	}

	internal sealed class MSSQLDataObjectImportPairViewModel : MSSQLImportPairViewModel<MSSQLDataObject>
	{
		public MSSQLDataObjectImportPairViewModel(ImportPairViewModel parent, IImportPair pair) : base(parent, pair)
		{
		}

		/// <summary>
		/// Takes the source object, or the target when the pair exists only on the target side.
		/// </summary>
		public override string Schema => (Source ?? Target).Settings.Schema;

		/// <summary>
		/// Only tables and views are handled; any other type throws ArgumentOutOfRangeException,
		/// both here and in GetImageResName.
		/// </summary>
		protected override string GetImage(MSSQLDataObject obj) => obj.Settings.Type switch
		{
			MSSQLDataObjectType.Table => "table",
			MSSQLDataObjectType.View => "view",
			_ => throw new ArgumentOutOfRangeException()
		};

		protected override string GetImageResName(MSSQLDataObject obj) => obj.Settings.Type switch
		{
			MSSQLDataObjectType.Table => nameof(Resources.Table),
			MSSQLDataObjectType.View => nameof(Resources.View),
			_ => throw new ArgumentOutOfRangeException()
		};
	}

	internal sealed class MSSQLDataObjectIndexImportPairViewModel : MSSQLImportPairViewModel<MSSQLDataObjectIndex>
	{
		public MSSQLDataObjectIndexImportPairViewModel(ImportPairViewModel parent, IImportPair pair) : base(parent, pair)
		{
		}

		/// <summary>
		/// A system-named index shows the SystemNamedName text instead of its generated name.
		/// </summary>
		public override string SourceName => (Source ?? Target).Settings.IsSystemNamed ? Resources.SystemNamedName : (Source ?? Target).Settings.Name;

		protected override string GetImage(MSSQLDataObjectIndex obj) => obj.IsObjectKey ? "primary_key" : "index";

		protected override string GetImageResName(MSSQLDataObjectIndex obj) => obj.IsObjectKey ? nameof(Resources.PrimaryKey) : nameof(Resources.Index);
	}

	internal sealed class MSSQLDataObjectRelationImportPairViewModel : MSSQLImportPairViewModel<MSSQLDataObjectRelation>, IDataObjectRelationImportPairViewModel
	{
		public MSSQLDataObjectRelationImportPairViewModel(ImportPairViewModel parent, IImportPair pair) : base(parent, pair)
		{
		}

		/// <summary>
		/// Relation pairs are expected to carry a SolutionTargetRelation; any other solution target
		/// makes this cast throw InvalidCastException.
		/// </summary>
		private SolutionTargetRelation SolutionTarget => (SolutionTargetRelation)Pair.SolutionTarget;

		public override string SourceName => (Source ?? Target).Settings.IsSystemNamed ? Resources.SystemNamedName : (Source ?? Target).Settings.Name;

		/// <summary>
		/// The schema and table come from the relation's Child, and the referenced table from its
		/// Parent.
		/// </summary>
		public override string Schema => (Source ?? Target).Child.Settings.Schema;

		public override string TableName => (Source ?? Target).Child.Settings.FullName;

		public override string ReferenceTableName => (Source ?? Target).Parent.Settings.FullName;

		/// <summary>
		/// Reads and writes go straight to the solution target, so the row holds no copy of the
		/// flag.
		/// </summary>
		public override bool SolutionTargetHasNavToChildProperty
		{
			get => SolutionTarget.HasNavToChildProperty;
			set => SolutionTarget.HasNavToChildProperty = value;
		}

		protected override string GetImage(MSSQLDataObjectRelation obj) => "relation";

		protected override string GetImageResName(MSSQLDataObjectRelation obj) => nameof(Resources.Relation);
	}

	public sealed class MSSQLImportPairViewModelConverter : ImportPairViewModelConverter
	{
		/// <summary>
		/// For example, a pair with no source whose target is an MSSQLDataObjectIndex becomes an
		/// MSSQLDataObjectIndexImportPairViewModel; an object of none of the four types throws
		/// ArgumentOutOfRangeException naming pair.
		/// </summary>
		protected override ImportPairViewModel CreateViewModel(ImportPairViewModel parent, IImportPair pair) => (pair.Source ?? pair.Target) switch
		{
			MSSQLField => new MSSQLFieldImportPairViewModel(parent, pair),
			MSSQLDataObject => new MSSQLDataObjectImportPairViewModel(parent, pair),
			MSSQLDataObjectRelation => new MSSQLDataObjectRelationImportPairViewModel(parent, pair),
			MSSQLDataObjectIndex => new MSSQLDataObjectIndexImportPairViewModel(parent, pair),
			_ => throw new ArgumentOutOfRangeException(nameof(pair))
		};
	}

	/// <summary>
	/// Selected objects with their schema as extra column.
	/// </summary>
	public sealed class MSSQLSelectedObjectsOverviewViewModel : SelectedObjectsOverviewViewModel
	{
		/// <summary>
		/// The Schema column's header is the SchemaName text of this part's resources.
		/// </summary>
		public MSSQLSelectedObjectsOverviewViewModel(ICommandFactory commandFactory, IWindowsService windowsService, ICodeCruiserDialogCommands commands)
			: base(commandFactory, windowsService, commands, MSSQLPlatformManager.ObjectPropertyDescriptors,
				new ExtraGridColumn(new StringResource(typeof(Resources), nameof(Resources.SchemaName)), "Schema"))
		{
		}
	}

	/// <summary>
	/// Selected relations with the owning and the referenced table as extra columns.
	/// </summary>
	public sealed class MSSQLSelectedRelationsOverviewViewModel : SelectedRelationsOverviewViewModel
	{
		public MSSQLSelectedRelationsOverviewViewModel(ICommandFactory commandFactory, IWindowsService windowsService, ICodeCruiserDialogCommands commands)
			: base(commandFactory, windowsService, commands, MSSQLPlatformManager.ObjectPropertyDescriptors,
				new ExtraGridColumn(new StringResource(typeof(Resources), nameof(Resources.TableName)), "TableName"),
				new ExtraGridColumn(new StringResource(typeof(Resources), nameof(Resources.RefTableName)), "ReferenceTableName"))
		{
		}
	}
}
