/*
 * Builds and caches the image-and-label lists behind the Oracle combo boxes for data object types,
 * field types and relation actions. Each list comes from an iterator that makes one pair per enum
 * value. It does this through a factory bound to the Resources labels and to GetImageFullName,
 * which qualifies image names with the Oracle image group. Lazy wrappers delay building each array
 * until its property is first read. The shared Instance lets every view-model reuse the same
 * arrays.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.Database.Oracle.Objects;
using SolveLix.CodeCruiser.ViewModels.Database.Oracle.Properties;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using System;

namespace SolveLix.CodeCruiser.ViewModels.Database.Oracle {
	public class OracleImageValuePairs {
		/// <summary>
		/// Lazy built from a factory delegate defaults to thread-safe execution and publication, so
		/// concurrent first reads still run each iterator only once.
		/// </summary>
		private readonly Lazy<ImageValuePair<OracleDataObjectType>[]> _objectType;
		private readonly Lazy<ImageValuePair<OracleFieldType>[]> _fieldType;
		private readonly Lazy<ImageValuePair<OracleRelationActionType>[]> _relationActionType;

		public readonly static OracleImageValuePairs Instance = new OracleImageValuePairs();

		public OracleImageValuePairs() {
			_objectType = new Lazy<ImageValuePair<OracleDataObjectType>[]>(() => GetObjectType().ToArray());
			_fieldType = new Lazy<ImageValuePair<OracleFieldType>[]>(() => GetFieldType().ToArray());
			_relationActionType = new Lazy<ImageValuePair<OracleRelationActionType>[]>(() => GetRelationActionType().ToArray());
		}

		public ImageValuePair<OracleDataObjectType>[] ObjectTypes {
			get { return _objectType.Value; }
		}

		public ImageValuePair<OracleFieldType>[] FieldTypes {
			get { return _fieldType.Value; }
		}

		public ImageValuePair<OracleRelationActionType>[] RelationActionTypes {
			get { return _relationActionType.Value; }
		}

		private IEnumerable<ImageValuePair<OracleDataObjectType>> GetObjectType() {
			// Each Create call takes the enum value, a short image name and a resource key. The
			// order of the yields is the order of the resulting array.
			var factory = new ImageValuePairFactory<OracleDataObjectType, Resources>(GetImageFullName);

			yield return factory.Create(OracleDataObjectType.Table, "table", "DataObjectType_Table");
			yield return factory.Create(OracleDataObjectType.View, "view", "DataObjectType_View");
		}

		private IEnumerable<ImageValuePair<OracleFieldType>> GetFieldType() {
			var factory = new ImageValuePairFactory<OracleFieldType, Resources>(GetImageFullName);

			yield return factory.Create(OracleFieldType.Regular, "column", "FieldType_Regular");
			yield return factory.Create(OracleFieldType.Identity, "column-identity", "FieldType_Identity");
			yield return factory.Create(OracleFieldType.Computed, "column-computed", "FieldType_Computed");
		}

		private IEnumerable<ImageValuePair<OracleRelationActionType>> GetRelationActionType() {
			var factory = new ImageValuePairFactory<OracleRelationActionType, Resources>(GetImageFullName);

			yield return factory.Create(OracleRelationActionType.NoAction, "relation-action-no-action", "RelationActionType_NoAction");
			yield return factory.Create(OracleRelationActionType.Cascade, "relation-action-cascade", "RelationActionType_Cascade");
			yield return factory.Create(OracleRelationActionType.SetNull, "relation-action-set-null", "RelationActionType_SetNull");
			yield return factory.Create(OracleRelationActionType.SetDefault, "relation-action-set-default", "RelationActionType_SetDefault");
		}

		private string GetImageFullName(string image) {
			// For example, the image name table is resolved within the db-oracle group declared on
			// OracleViewModelManager.
			return OracleViewModelManager.ImageGroup.GetFullName(image);
		}
	}
}
