/*
 * Base for tree items whose SecurityObject is created lazily on first access to Security, by the
 * subclass's CreateSecurityObject. A legacy field, kept for binary deserialization, is merged into
 * the new object on that first access and then cleared. JSON goes through
 * SecurityForSerialization, which writes null when every setting has its default value and applies
 * incoming values onto the lazily created object. Inherited permissions are resolved by
 * ResolveInheritedHolder, which throws NotSupportedException unless a subclass overrides it.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.Data;

namespace SolveLix.CodeCruiser.Data.Common
{
	[Serializable]
	public abstract class SecuredBaseTreeItemModel : BaseTreeItemModel, ISecured, ISecuredTreeItem
	{
		#region Legacy fields. Required for deserialization of binary format.

		/// <summary>
		///		Legacy field for deserialization.
		/// </summary>
		[System.Obsolete("Legacy field. Need only for binary deserialization")]
		// ReSharper disable once InconsistentNaming
		private SecurityObject _securityObject;

		#endregion

		private SecurityObject _securityObject2;

		protected internal abstract SecurityObject CreateSecurityObject();

		internal static void SetSecurityObject(SecuredBaseTreeItemModel model, SecurityObject security)
		{
			model.Security.Apply(security, false);
		}

		protected SecuredBaseTreeItemModel()
		{
		}

		protected SecuredBaseTreeItemModel(SecuredBaseTreeItemModel origin)
			: base(origin)
		{
			if (origin._securityObject2 != null)
			{
				_securityObject2 = origin._securityObject2.Clone();
			}
		}

		/// <summary>
		/// Use only for serialization.
		/// </summary>
		[JsonPropertyOrder(2)]
		[JsonPropertyName("security")]
		[JsonInclude]
		internal SecurityObject SecurityForSerialization
		{
			get { return !Security.IsAllHasDefaultValue ? Security : null; }
			 
			set { Security.Apply(value, false); }
		}

		[JsonIgnore]
		public SecurityObject Security => _securityObject2 ?? (_securityObject2 = CreateSecurityObjectInternal());

		public IPermissionHolder ResolvePermissionHolder(SecurityPermission permission)
		{
			var petPermissionHolder = Security.GetPermissionHolder(permission);

			// Only an Inherited permission is passed on to ResolveInheritedHolder with the
			// holder's type; any other holder, or null, is returned as is.
			if (petPermissionHolder?.Permission?.FunctionalType == PermissionFunctionalType.Inherited)
				return ResolveInheritedHolder(petPermissionHolder.Type);

			return petPermissionHolder;
		}

		ISecurityObject ISecured.Security => Security;


		public virtual IPermissionHolder ResolveInheritedHolder(SecurityPermission type)		
			=> throw new NotSupportedException();

		#region Private methods

		// ReSharper disable once InconsistentNaming
		private SecurityObject CreateSecurityObjectInternal()
		{
			var security = CreateSecurityObject();
			security.Apply(_securityObject, true);
			// Clearing the legacy field makes the merge happen once per instance.
			_securityObject = null;
			return security;
		} 
		#endregion

	}
}
