/*
 * Builds the icon-and-label entries for the MSSQL combo boxes: data object types, field types and
 * relation actions. Each list is built the first time its property is read, then cached in a Lazy.
 * A single static Instance lets every view model share the same arrays. Short image names are
 * turned into full names in the MSSQL image group, and labels are resource keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.CodeCruiser.ViewModels.Database.MSSQL.Properties;
using SolveLix.Database.MSSQL.Objects;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Database.MSSQL
{
	public class MSSQLImageValuePairs
	{
		public MSSQLImageValuePairs()
		{
			// Lazy's default mode is ExecutionAndPublication, so each array is built once even
			// when first read from several threads.
			_objectType = new Lazy<ImageValuePair<MSSQLDataObjectType>[]>(() => GetObjectType().ToArray());
			_fieldType = new Lazy<ImageValuePair<MSSQLFieldType>[]>(() => GetFieldType().ToArray());
			_relationActionType = new Lazy<ImageValuePair<MSSQLRelationActionType>[]>(() => GetRelationActionType().ToArray());
		}

		public ImageValuePair<MSSQLDataObjectType>[] ObjectTypes
		{
			get { return _objectType.Value; }
		}

		public ImageValuePair<MSSQLFieldType>[] FieldTypes
		{
			get { return _fieldType.Value; }
		}

		public ImageValuePair<MSSQLRelationActionType>[] RelationActionTypes
		{
			get { return _relationActionType.Value; }
		}

		private IEnumerable<ImageValuePair<MSSQLDataObjectType>> GetObjectType()
		{
			// Each Create call takes the enum value, a short image name and a resource key; the
			// order of the yields is the order shown in the combo box.
			var factory = new ImageValuePairFactory<MSSQLDataObjectType, Resources>(GetImageFullName);
			yield return factory.Create(MSSQLDataObjectType.Table, "table", "DataObjectType_Table");
			yield return factory.Create(MSSQLDataObjectType.View, "view", "DataObjectType_View");
		}

		private IEnumerable<ImageValuePair<MSSQLFieldType>> GetFieldType()
		{
			var factory = new ImageValuePairFactory<MSSQLFieldType, Resources>(GetImageFullName);
			yield return factory.Create(MSSQLFieldType.Regular, "column", "FieldType_Regular");
			yield return factory.Create(MSSQLFieldType.Identity, "column-identity", "FieldType_Identity");
			yield return factory.Create(MSSQLFieldType.Computed, "column-computed", "FieldType_Computed");
		}

		private IEnumerable<ImageValuePair<MSSQLRelationActionType>> GetRelationActionType()
		{
			var factory = new ImageValuePairFactory<MSSQLRelationActionType, Resources>(GetImageFullName);
			yield return factory.Create(MSSQLRelationActionType.NoAction, "relation-action-no-action", "RelationActionType_NoAction");
			yield return factory.Create(MSSQLRelationActionType.Cascade, "relation-action-cascade", "RelationActionType_Cascade");
			yield return factory.Create(MSSQLRelationActionType.Null, "relation-action-set-null", "RelationActionType_SetNull");
			yield return factory.Create(MSSQLRelationActionType.Default, "relation-action-set-default", "RelationActionType_SetDefault");
		}

		/// <summary>
		/// Prefixes the short image name with the MSSQL image group, for example "table" within
		/// "db-mssql".
		/// </summary>
		private string GetImageFullName(string image)
		{
			return MSSQLViewModelManager.ImageGroup.GetFullName(image);
		}

		private readonly Lazy<ImageValuePair<MSSQLDataObjectType>[]> _objectType;
		private readonly Lazy<ImageValuePair<MSSQLFieldType>[]> _fieldType;
		private readonly Lazy<ImageValuePair<MSSQLRelationActionType>[]> _relationActionType;

		/// <summary>
		/// The static initializer builds this shared instance once; the lists themselves are built
		/// later, when first read.
		/// </summary>
		public static readonly MSSQLImageValuePairs Instance = new MSSQLImageValuePairs();
	}
}
